using System;

/// <summary>
/// A message box waiting in NotificationsManager's queue, with the callback of its OK button.
/// </summary>
public struct MessageBoxStruct
{
	public string message;
	public Action callback;
}
