/*
 * Contract for objects whose language-dependent content refreshes through UpdateLanguage.
 */
using UnityEngine;

public interface IGUILanguageDependent {

	void UpdateLanguage();

}
