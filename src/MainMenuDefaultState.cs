/// <summary>
/// Uses MainMenuState's show, hide and sub-state loading without changes.
/// </summary>
public class MainMenuDefaultState : MainMenuState {
}
