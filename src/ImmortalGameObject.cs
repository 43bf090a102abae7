/*
 * Keeps the GameObject and this component across scene loads; overriding subclasses must call
 * base.Awake.
 */
using UnityEngine;

public class ImmortalGameObject : MonoBehaviour {
  protected virtual void Awake() {
    DontDestroyOnLoad(gameObject);
    DontDestroyOnLoad(this);
  }
}
