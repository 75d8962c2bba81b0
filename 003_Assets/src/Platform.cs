/// <summary>
/// Device classes told apart by screen shape and size (see Platforms).
/// </summary>
public enum Platform
{
   iPhone,
   iPhoneRetina,
   iPhoneWide,
   iPad,
   iPadRetina
};
