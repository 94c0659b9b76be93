namespace ArcadeWrestling
{
    // The old save record of a created wrestler: a name and fifteen looks.
    public class Highscores
    {
        public class Highscore
        {
            public string myName;
            /// <summary>
            /// Each look is an int index. These fifteen fields plus the name make up the whole
            /// record.
            /// </summary>
            public int hair, haircolor, skin, face, facialhair, chest, big, arm, armband, hand, wristband, waist, leg, knee, boot;
        }
    }
}
