using System;

/// <summary>
/// The level editor's modal popup. With no callbacks it has a single Ok button, else Yes and No.
/// </summary>
public class Popup
{
	public bool enabled;
	public String Title;
	public String Message;
	public Action yesCallback;
	public Action noCallback;
}
