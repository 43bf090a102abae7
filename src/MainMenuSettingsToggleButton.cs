/*
 * On click, toggles whichever SettingsCheckbox is linked as entry.
 */
using UnityEngine;

public class MainMenuSettingsToggleButton : Button {
  public SettingsCheckbox entry;

  protected override void clickEvent() {
    this.entry.toggle();
  }
}
