/// <summary>
/// Picture of the mascot in a speech step
/// </summary>
public enum MascotPattern
{
	Default,
	Happy,
	Sad,
	Point
}
