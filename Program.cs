namespace Chaos.Client;

public static class Program
{
    public static void Main()
    {
        using var game = new ChaosGame();
        game.Run();
    }
}
