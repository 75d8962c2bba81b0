/*
 * Plays an Animator trigger on this object when a broadcast element name matches
 * animationElementName. The Animator is cached in Awake, so the object needs one of its own.
 */
using UnityEngine;


public class AnimatorElementController : MonoBehaviour
{
    //=====================================
    // Attributes
    //=====================================
    private Animator _animator;
    public string animationElementName = string.Empty;
    public string animationTrigger = "Trigger";


    //=====================================
    // [Awake]
    //=====================================
    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }


    //=====================================
    // [AnimateElement]
    //=====================================
    public void AnimateElement(string elementName)
    {
        // An empty animationElementName never matches, so an unnamed element ignores every call.
        // Resetting the trigger before setting it leaves only one pending trigger.
        if (animationElementName != string.Empty && animationElementName == elementName)
        {
            _animator.ResetTrigger(animationTrigger);
            _animator.SetTrigger(animationTrigger);
        }
    }
}
