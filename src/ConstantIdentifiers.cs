/// <summary>
/// PlayerPrefs key names shared by the main menu, the garage and the driving scene.
/// </summary>
public class ConstantIdentifiers
{
	public const string Selected_Vehicle = "Selected_Vehicle";
	public const string Selected_Enviroment = "Selected_Enviroment";
}
