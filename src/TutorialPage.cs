/*
 * A menu page that exposes its left and right buttons publicly.
 */
using UnityEngine.UI;

public class TutorialPage : MenuPage
{
    public Button leftButton;
    public Button rightButton;
}
