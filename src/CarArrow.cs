using UnityEngine;

/// <summary>
/// This script controls the yellow arrow above the user's car that
/// indicates the user's car.  This script is attached to the prefab.
/// </summary>
public class CarArrow : MonoBehaviour {

  [SerializeField] private Animator m_animator;
  [SerializeField] private GameObject m_youTag;

  public void Config(bool isEnabled) {
    m_youTag.SetActive(isEnabled);
  }

  public void ShowArrow() {
    // Each play restarts the state at normalized time zero, so calling this again during a fade
    // starts the fade over.
    m_animator.Play("FadeIn", -1, 0f);
  }

  public void FadeArrow() {
    m_animator.Play("FadeOut", -1, 0f);
  }

  public void Hide() {
    m_animator.Play("null", -1, 0f);
  }

}
