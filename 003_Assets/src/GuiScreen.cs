/// <summary>
/// The uGUI screens GUIManager switches between. Home is zero, so an unassigned field reads Home.
/// </summary>
public enum GuiScreen
{
   Home = 0,
   Game,
   Store,
   Missions,
   Settings,
   Credits,
   Pause,
   GameOver,
   CoinsPack,
   Payment,
   Ranking
};
