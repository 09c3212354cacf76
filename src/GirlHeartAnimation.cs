/*
 * Plays a looping bob on this object: Animate sets the Animator flag and starts an endless HOTween
 * move, raising AnimationComplete after each cycle; Stop clears the flag and kills the tween.
 */
using UnityEngine;
using Holoville.HOTween;

public class GirlHeartAnimation : MonoBehaviour {
    private Animator m_animator;
    private Tweener m_Tweener;
    
    public System.Action AnimationComplete;
    
    // Use this for initialization
	void Awake () {
        m_animator = GetComponent<Animator>();
    }
	
    public void Animate(float delay) {
        m_animator.SetBool("animate", true);
        TweenParms parms = new TweenParms();
        parms.Prop("localPosition", new Vector3(0, 0.5f));
        parms.Ease(EaseType.EaseOutBack);
        parms.Delay(delay);
        parms.OnStepComplete(HandleComplete);
        // A loop count of -1 repeats forever, so only Stop ends the tween.
        parms.Loops(-1);

        m_Tweener = HOTween.To(transform, 1.2f, parms);
    }

    public void Stop() {
        m_animator.SetBool("animate", false);
        if (m_Tweener != null) {
            HOTween.Kill(m_Tweener);
        }
    }

    void HandleComplete() {
        AnimationComplete();
    }

}
