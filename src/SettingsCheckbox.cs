/*
 * Base for settings checkboxes; toggle does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class SettingsCheckbox : MonoBehaviour {
  public virtual void toggle() {}
}
