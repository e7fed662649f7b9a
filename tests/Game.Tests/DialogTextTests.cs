using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class DialogTextTests : EngineTest
    {
        [Fact]
        public void CommandsAreTakenOutOfTheSentenceAtTheCharacterTheyStandBefore()
        {
            List<DialogueCommand> commands = DialogueUtility.ProcessInputString(
                "Hello<pause:0.5> <speed:10>there <anim:shake>friend</anim>!", out string text);

            Assert.Equal("Hello there friend!", text);
            Assert.Equal(4, commands.Count);
            Assert.Equal(DialogueCommandType.Pause, commands[0].type);
            Assert.Equal(5, commands[0].position);
            Assert.Equal(0.5f, commands[0].floatValue);
            Assert.Equal(DialogueCommandType.TextSpeedChange, commands[1].type);
            Assert.Equal(6, commands[1].position);
            Assert.Equal(10f, commands[1].floatValue);
            Assert.Equal(DialogueCommandType.AnimStart, commands[2].type);
            Assert.Equal(TextAnimationType.shake, commands[2].textAnimValue);
            Assert.Equal(12, commands[2].position);
            Assert.Equal(DialogueCommandType.AnimEnd, commands[3].type);
            Assert.Equal(18, commands[3].position);
        }
    }
}
