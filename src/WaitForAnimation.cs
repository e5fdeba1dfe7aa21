/*
 * Yield instruction that waits until layer 0 of an Animator leaves the state it was in when
 * constructed, or until that state's normalized time reaches 1. Callers wait one frame after Play
 * so that the new state is the one captured.
 */
using UnityEngine;

public class WaitForAnimation : CustomYieldInstruction
{
    private Animator m_animator;
    private int m_lastStateHash;


    public WaitForAnimation(Animator animator)
    {
        Init(animator, animator.GetCurrentAnimatorStateInfo(0).fullPathHash);//animatorのステートのハッシュを取り出している
    }

    private void Init(Animator animator, int hash)
    {
        m_animator = animator;
        m_lastStateHash = hash;
    }


    public override bool keepWaiting
    {
        get
        { // 終わったか、 Animatorのステートが変わっていたら終了とみなす
            AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo(0);
            return info.fullPathHash == m_lastStateHash && info.normalizedTime < 1.0f;
        }
    }
}
