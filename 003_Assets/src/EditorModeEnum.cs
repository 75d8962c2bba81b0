/// <summary>
/// Editor interaction modes; None is the default value of zero.
/// </summary>
public enum EditorModeEnum
{
   None,
   Move,
   Brush,
   Wand
};
