/// <summary>
/// Holds WearTypes, White or Colored, shared by bottles and piles.
/// </summary>
public class Enums
{
	public enum WearTypes { White, Colored }
}
