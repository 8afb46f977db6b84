using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void FirstStartAsksNewcomerOnce()
        {
            string data = Game.NewData();
            Game.Start(data);
            Assert.True(Game.Shown<ScreenNewDialog>());
            Assert.Equal(1, PlayerPrefs.GetInt("isHasStartedBefore"));
            PlayerPrefs.Save();

            Game.Start(data);
            Assert.False(Game.Shown<ScreenNewDialog>());
        }
    }
}
