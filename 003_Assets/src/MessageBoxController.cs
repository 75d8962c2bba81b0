/*
 * Fills a message box with either one OK button or two named buttons. The box is shown and hidden
 * through the Animator triggers ShowMessage and HideMessage. Button clicks are reported to parent
 * objects with SendMessageUpwards.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class MessageBoxController : MonoBehaviour {

    public Text messageText;
    public GameObject okButton;
    public GameObject button1;
    public GameObject button2;

    private Animator _animator;
    private Text _button1Text;
    private Text _button2Text;
    
    private void Awake() {
        _animator = GetComponent<Animator>();
        // The button texts are cached here, so Create2ButtonMessageBox relies on Awake having run.
        _button1Text = button1.GetComponentInChildren<Text>();
        _button2Text = button2.GetComponentInChildren<Text>();
    }

    public void CreateMessageBox(string message) {
        messageText.text = message;
        okButton.SetActive(true);
        button1.SetActive(false);
        button2.SetActive(false);
        _animator.SetTrigger("ShowMessage");
    }

    public void Create2ButtonMessageBox(MessageBoxData data) {
        messageText.text = data.message;
        _button1Text.text = data.button1Name;
        _button2Text.text = data.button2Name;
        okButton.SetActive(false);
        button1.SetActive(true);
        button2.SetActive(true);
        _animator.SetTrigger("ShowMessage");
    }

    public void OnOkButtonClicked() {
        _animator.SetTrigger("HideMessage");
        // Without options, SendMessageUpwards needs a receiver on this object or one of its
        // parents, or Unity logs an error.
        SendMessageUpwards("OnMessageButtonClicked");
    }

    public void OnButton1Clicked() {
        _animator.SetTrigger("HideMessage");
        SendMessageUpwards("OnMessageButton1Clicked");
    }

    public void OnButton2Clicked() {
        _animator.SetTrigger("HideMessage");
        SendMessageUpwards("OnMessageButton2Clicked");
    }
}
