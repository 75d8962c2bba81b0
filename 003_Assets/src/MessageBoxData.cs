using System;

/// <summary>
/// What OnRequiredMessageBox shows: one OK button running callback, or two named buttons running
/// callbackButton1 and callbackButton2. A null callback just closes the box.
/// </summary>
public class MessageBoxData
{
	public string message;
	public bool isUsing2Buttons;
	public string button1Name;
	public string button2Name;
	public Action callback;
	public Action callbackButton1;
	public Action callbackButton2;
}
