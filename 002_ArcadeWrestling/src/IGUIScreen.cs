namespace ArcadeWrestling
{
    // Marks the game's full-screen GUI controls.
    interface IGUIScreen
    {
    }
}
