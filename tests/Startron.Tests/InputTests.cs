/*
 * With typing on, Input.Feed sends printable characters into ProgramState.typedString and
 * backspace deletes the last one, so q, i, space and x then backspace leave "qi ". Those keys'
 * flags stay off, while ` and Return still set their flags.
 */
using Xunit;

namespace Game.Tests
{
    public class InputTests
    {
        [Fact]
        public void TypedCharactersGoIntoTheTypedStringInsteadOfTheKeys()
        {
            ProgramState.typing = true;
            ProgramState.typedString = "";
            Input input = new Input();

            input.Feed('Q', 'q');
            input.Feed('I', 'i');
            input.Feed(' ', ' ');
            input.Feed('X', 'x');
            input.Feed((int)Key.BACKSPACE, '\b');
            input.Feed('`', '`');
            input.Feed((int)Key.RETURN_UNITY, 'j');

            Assert.Equal("qi ", ProgramState.typedString);
            Assert.False(input.qKey);
            Assert.False(input.spaceKey);
            Assert.False(input.backSpaceKey);
            Assert.True(input.gravKey);
            Assert.True(input.enterKey);

            ProgramState.typing = false;
        }
    }
}
