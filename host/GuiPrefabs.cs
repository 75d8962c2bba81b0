// The host's part for the menu screens: the legacy TextMesh message box prefab that NotificationsManager pools, the
// settings toggles and the notifications canvas's message box, with the listeners their inspector would hold.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Wiring;

namespace Host
{
	public static partial class Game
	{
		static void RegisterGuiPrefabs()
		{
			// A box with its text and an OK button that the notifications camera sees (layer Notifications).
			Prefab("Prefabs/GUI/MessageBox", null, Layers.Notifications, g =>
			{
				Obj("Text", g.transform, null, typeof(TextMesh));
				GameObject ok = Obj("OkButton", g.transform, null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(RoundTweenButton));
				ok.layer = LayerMask.NameToLayer(Layers.Notifications);
				((BoxCollider2D)ok.collider2D).size = new Vector2(1, 0.5f);
			});
		}

		static void Screens(GameObject gui)
		{
			// Home's Google Play buttons and their labels (only the one that fits the sign-in state is active).
			HomeCanvasController home = gui.GetComponentInChildren<HomeCanvasController>();
			Obj("Text", home.googleSignInButton.transform, null, typeof(Text)).GetComponent<Text>().text = "Sign in";
			Obj("Text", home.googleSignOutButton.transform, null, typeof(Text)).GetComponent<Text>().text = "Sign out";
			home.googleSignInButton.GetComponent<Button>().onClick.AddListener(home.GoogleGamesSignIn);
			home.googleSignOutButton.GetComponent<Button>().onClick.AddListener(home.GoogleGamesSignOut);
			SettingsCanvasController settings = gui.GetComponentInChildren<SettingsCanvasController>();
			settings.soundButton = Toggle(settings.transform, "SoundToggle", settings.OnSoundClicked);
			settings.vibrationButton = Toggle(settings.transform, "VibrationToggle", settings.OnVibrationClicked);

			// The message box waits inactive until its references are set, so that its Awake finds them.
			NotificationsCanvasController notifications = gui.GetComponentInChildren<NotificationsCanvasController>();
			Obj("Fade", notifications.transform, null, typeof(Animator), typeof(NotificationFadeController));
			GameObject box = Obj("MessageBox", notifications.transform, null, typeof(Animator));
			box.SetActive(false);
			MessageBoxController controller = box.AddComponent<MessageBoxController>();
			controller.messageText = Obj("Message", box.transform, null, typeof(Text)).GetComponent<Text>();
			controller.okButton = Button(box.transform, "OkButton", controller.OnOkButtonClicked);
			controller.button1 = Button(box.transform, "Button1", controller.OnButton1Clicked);
			controller.button2 = Button(box.transform, "Button2", controller.OnButton2Clicked);
			notifications.messageBox = box;
			box.SetActive(true);
		}

		static Toggle Toggle(Transform parent, string name, UnityAction clicked)
		{
			Toggle toggle = Obj(name, parent, null, typeof(Toggle)).GetComponent<Toggle>();
			toggle.onValueChanged.AddListener(on => clicked());
			return toggle;
		}

		static GameObject Button(Transform parent, string name, UnityAction clicked)
		{
			GameObject button = Obj(name, parent, null, typeof(Button));
			Obj("Text", button.transform, null, typeof(Text));
			button.GetComponent<Button>().onClick.AddListener(clicked);
			return button;
		}
	}
}
