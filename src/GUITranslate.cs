/*
 * Each Update sets the text field's text to the Multilanguage entry for the stored ID, if a field
 * was given.
 */
using UnityEngine;

public class GUITranslate
{
	private IGUITextField textField;
	private string translateID;
	
	public GUITranslate(IGUITextField textField, string translateID)
	{
		this.textField = textField;
		this.translateID = translateID;
	}

	public void Update()
	{
		if(textField != null)
			textField.Text = Multilanguage.Get(translateID);
	}
}
