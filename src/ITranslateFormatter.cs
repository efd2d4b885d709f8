using UnityEngine;

/// <summary>
/// IsValidFormatter takes an id and text and tells whether this formatter applies.
/// </summary>
public interface ITranslateFormatter {

    bool IsValidFormatter(string id, string text);

    /// <summary>
    /// Returns formatted text.
    /// </summary>
    /// <param name="text">Text to format.</param>
    /// <returns>Formatted text.</returns>
	string Format(string text);

}
