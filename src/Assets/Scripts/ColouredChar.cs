namespace Game
{
    // One cell of the screen: a character with its front and back colour (Colour.BLACK..WHITE, TRANSPARENT)
    public struct ColouredChar
    {
        public char Character;
        public short FrontColour;
        public short BackColour;
    }
}
