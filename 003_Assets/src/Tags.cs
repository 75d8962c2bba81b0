/*
 * Holds tag names as static readonly strings, each value spelled exactly like its field name. As
 * readonly fields rather than constants, the values are read at run time instead of being copied
 * into the code that uses them. A value only works as a tag if the same text exists in the
 * project's tag list, because tags are compared as exact strings.
 */
using UnityEngine;

/// <summary>
/// Tags.
/// </summary>
public static class Tags {
    public static readonly string Untagged = "Untagged";//Used to tag game objects that don't have any tags

    public static readonly string Respawn = "Respawn";//Spawnable/Instantiable in runtime game objects

    public static readonly string Finish = "Finish";
    
    /// <summary>
    /// Unity leaves objects carrying this tag out of player builds.
    /// </summary>
    public static readonly string EditorOnly = "EditorOnly";//Used to tag game objects that exist just for editing perposes  
    
    /// <summary>
    /// Camera.main looks up the enabled camera carrying this tag.
    /// </summary>
    public static readonly string MainCamera = "MainCamera";

    public static readonly string Player = "Player";
    
    public static readonly string GameController = "GameController";
    
    /// <summary>
    /// Unity's built-in tags end with GameController above. Water is a built-in layer name, but as
    /// a tag it is not built in, so this value and every later one must be added to the project's
    /// tag list before a GameObject can be given it.
    /// </summary>
    public static readonly string Water = "Water";
    
    public static readonly string GroundCheck = "GroundCheck";
    
    public static readonly string Obstacle_Ramp = "Obstacle_Ramp";
    
    public static readonly string Obstacle_Island = "Obstacle_Island";
    
    public static readonly string Obstacle_Platform = "Obstacle_Platform";
    
    public static readonly string Obstacle_Box_Wood = "Obstacle_Box_Wood";
    
    public static readonly string Player_FX_Box_Smoke_Shuriken = "Player_FX_Box_Smoke_Shuriken";
    
    public static readonly string Player_Sprite = "Player_Sprite";
    
    public static readonly string Coin_Basic = "Coin_Basic";
    
    public static readonly string LevelChunksManager = "LevelChunksManager";
    
    public static readonly string ScoreManager = "ScoreManager";
    
    public static readonly string RotationCheck = "RotationCheck";
    
    public static readonly string Player_FX_WaterTrail = "Player_FX_WaterTrail";
    
    public static readonly string BackgroundManager = "BackgroundManager";
    
    public static readonly string Player_Camera_Target = "Player_Camera_Target";
    
    public static readonly string LevelEditorManager = "LevelEditorManager";
    
    /// <summary>
    /// This is a tag string like the rest; layer masks for raycasts come from layer names through
    /// SelveFenUtils.LayerMaskFromLayerName, which reads a separate list.
    /// </summary>
    public static readonly string Layer = "Layer";
    
    public static readonly string Player_Controller = "Player_Controller";
    
    public static readonly string Player_WaterCollider = "Player_WaterCollider";
    
    public static readonly string Player_DefaultCollider = "Player_DefaultCollider";
    
    public static readonly string Obstacle_TimeArc = "Obstacle_TimeArc";
    
    public static readonly string GameElementsPoolManager = "GameElementsPoolManager";
    
    public static readonly string Player_FX_Trail_Shuriken = "Player_FX_Trail_Shuriken";
    
    public static readonly string PowerUps_Magnet = "PowerUps_Magnet";
    
    public static readonly string PowerUps_FrozenClock = "PowerUps_FrozenClock";
    
    public static readonly string PowerUps_DoubleCoins = "PowerUps_DoubleCoins";
    
    public static readonly string PowerUps_BG = "PowerUps_BG";
    
    public static readonly string JetFriend = "JetFriend";
    
    public static readonly string SpriteButton = "SpriteButton";

    public static readonly string Player_FX_Magnet = "Player_FX_Magnet";
    
    public static readonly string GUICamera = "GUICamera";

        public static readonly string GUI_Notification_PopUp = "GUI_Notification_PopUp";

        public static readonly string MissionsManager = "MissionsManager";
    
    public static readonly string CollectiblesManager = "CollectiblesManager";
    
    public static readonly string AnalyticsObject = "AnalyticsObject";
    
    public static readonly string GameManager = "GameManager";
    
    public static readonly string PowerUpsManager = "PowerUpsManager";
    
    public static readonly string Obstacle_Box_Iron = "Obstacle_Box_Iron";
    
    public static readonly string Obstacle_Bomb = "Obstacle_Bomb";
    
    /// <summary>
    /// The canvas entries follow the same rule: each value must match a defined tag character for
    /// character, or lookups by tag find nothing.
    /// </summary>
    public static readonly string HomeCanvas = "HomeCanvas";
    
    public static readonly string GetCoinsCanvas = "GetCoinsCanvas";
    
    public static readonly string GUIManager = "GUIManager";
    
    public static readonly string CoinsPacksCanvas = "CoinsPacksCanvas";
    
    public static readonly string HUDCanvas = "HUDCanvas";
    
    public static readonly string MissionCanvas = "MissionCanvas";
    
    public static readonly string PauseCanvas = "PauseCanvas";
    
    public static readonly string StoreCanvas = "StoreCanvas";
    
    public static readonly string PaymentCanvas = "PaymentCanvas";
    
    public static readonly string CalendarCanvas = "CalendarCanvas";
    
    public static readonly string CongratulationsCanvas = "CongratulationsCanvas";
    
    public static readonly string RankingCanvas = "RankingCanvas";
    
    public static readonly string LeagueSystemCanvas = "LeagueSystemCanvas";
    
    public static readonly string CompletedMissionsCanvas = "CompletedMissionsCanvas";
}
