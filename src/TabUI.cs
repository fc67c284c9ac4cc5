/*
 * Marks the tab for the current page as toggled and animates it when the change came from
 * navigation. Gamepad page-left and page-right prompts are shown only while gamepad input is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabUI : MonoBehaviour
{
    public ButtonUI[] tabs;

    public Image leftPrompt;
    public Image rightPrompt;

    public void SetPage(int page, bool navigation)
    {
        for (int i = 0; i < tabs.Length; i++)
        {
            // Every other tab is untoggled, so only the tab matching page stays toggled.
            tabs[i].SetToggled(i == page);

            if (navigation)
            {
                if (i == page)
                {
                    tabs[i].Animate(true, false);
                }
            }
        }

        leftPrompt.gameObject.SetActive(Platform.HasGamepadInput);
        rightPrompt.gameObject.SetActive(Platform.HasGamepadInput);

        if (Platform.HasGamepadInput)
        {
            Sprite left = SteamManager.GetPrompt(Platform.ActiveControllerType, ActionType.MenuPageLeft, false);

            // A null prompt sprite leaves the previous sprite in place rather than clearing it.
            if (left != null)
            {
                leftPrompt.sprite = left;
            }

            Sprite right = SteamManager.GetPrompt(Platform.ActiveControllerType, ActionType.MenuPageRight, false);

            if (right != null)
            {
                rightPrompt.sprite = right;
            }
        }
    }
}
