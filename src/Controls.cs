/*
 * Switches between four on-screen button layouts and forwards every button query to the group of
 * the layout in use. setLayout hides all four group objects, shows the one that matches the layout
 * and remembers it; Start applies the inspector's layout this way. Each query then fetches the
 * ControlButtonGroup component from the remembered group and passes the player and button numbers
 * through unchanged. The queries therefore depend on setLayout having run first and on each group
 * object carrying that component.
 */
using UnityEngine;
public class Controls : MonoBehaviour
{
    public enum Layout { onePlayerOneButtonRight, onePlayerTwoButtonsRight, twoPlayersOneButton, twoPlayersTwoButtons};

    public Layout layout;
    public GameObject onePlayerOneButtonRightGroup;
    public GameObject onePlayerTwoButtonsRightGroup;
    public GameObject twoPlayersOneButtonGroup;
    public GameObject twoPlayersTwoButtonsGroup;

    /// <summary>
    /// Set only by setLayout; holds the single group object that is left active.
    /// </summary>
    private GameObject activeButtonGroup_;

    void Start()
    {
        this.setLayout(layout);
    }

    public void setLayout(Layout l)
    {
        this.layout = l;
        // Turning every group off first leaves only the chosen group active afterwards, whatever
        // was shown before.
        onePlayerOneButtonRightGroup.SetActive(false);
        onePlayerTwoButtonsRightGroup.SetActive(false);
        twoPlayersOneButtonGroup.SetActive(false);
        twoPlayersTwoButtonsGroup.SetActive(false);

        switch(this.layout)
        {
        case Layout.onePlayerOneButtonRight:
            onePlayerOneButtonRightGroup.SetActive(true);
            activeButtonGroup_ = onePlayerOneButtonRightGroup;
            break;

        case Layout.onePlayerTwoButtonsRight:
            onePlayerTwoButtonsRightGroup.SetActive(true);
            activeButtonGroup_ = onePlayerTwoButtonsRightGroup;
            break;

        case Layout.twoPlayersOneButton:
            twoPlayersOneButtonGroup.SetActive(true);
            activeButtonGroup_ = twoPlayersOneButtonGroup;
            break;

        case Layout.twoPlayersTwoButtons:
            twoPlayersTwoButtonsGroup.SetActive(true);
            activeButtonGroup_ = twoPlayersTwoButtonsGroup;
            break;
        }
    }

    public float getButtonForce(int player, int button)
    {
        // The component is looked up again on every call, so a group switched by setLayout takes
        // effect on the very next query.
        return activeButtonGroup_.GetComponent<ControlButtonGroup>().getButtonForce(player, button);
    }
    public bool isButtonJustPressed(int player, int button)
    {
        return activeButtonGroup_.GetComponent<ControlButtonGroup>().isButtonJustPressed(player, button);
    }
    public bool isButtonPressed(int player, int button)
    {
        return activeButtonGroup_.GetComponent<ControlButtonGroup>().isButtonPressed(player, button);
    }
    public bool isButtonJustReleased(int player, int button)
    {
        return activeButtonGroup_.GetComponent<ControlButtonGroup>().isButtonJustReleased(player, button);
    }
    public float getButtonPressedTime(int player, int button)
    {
        return activeButtonGroup_.GetComponent<ControlButtonGroup>().getButtonPressedTime(player, button);
    }
    public void forcePress(int player, int button)
    {
        activeButtonGroup_.GetComponent<ControlButtonGroup>().forcePress(player, button);
    }
    public void forceRelease(int player, int button)
    {
        activeButtonGroup_.GetComponent<ControlButtonGroup>().forceRelease(player, button);
    }
}
