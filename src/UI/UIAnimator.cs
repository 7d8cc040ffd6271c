/*
 * Restarts a named Animator state from its beginning and, when a callback is given, checks layer 0
 * every frame until that state reaches normalized time 1, then calls the callback once; a later
 * PlayAnimation replaces any callback still waiting, even with null.
 */
using System;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Plays states on a UI element's Animator and calls back once a state has ended.
    /// </summary>
    public class UIAnimator : MonoBehaviour
    {
        [SerializeField] private Animator m_animator;

        private string m_playingState;
        private Action m_onFinished;

        public void PlayAnimation(string state)
        {
            PlayAnimation(state, null);
        }

        public void PlayAnimation(string state, Action onFinished)
        {
            m_animator.Play(state, -1, 0f);
            m_playingState = state;
            m_onFinished = onFinished;
        }

        private void Update()
        {
            if (m_onFinished == null)
            {
                return;
            }
            AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName(m_playingState) && stateInfo.normalizedTime >= 1f)
            {
                // The field is cleared before the call, so a callback that starts another
                // animation keeps its own new callback instead of having it wiped.
                Action onFinished = m_onFinished;
                m_onFinished = null;
                onFinished();
            }
        }
    }
}
