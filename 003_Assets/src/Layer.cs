/*
 * Plain per-layer state: a name plus visible, locked and selected flags.
 */
using System;

public class Layer
{
	public bool Visible;
	public bool Locked;
	public String Name;
	public bool Selected;
	
	public Layer()
	{
	}
}
