namespace SpriteMoveSep19
{
	/// <summary>
	/// The main class.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] args)
		{
			// using disposes the game once Run returns.
			using (Game1 game = new Game1())
			{
				game.Run();
			}
		}
	}
}
