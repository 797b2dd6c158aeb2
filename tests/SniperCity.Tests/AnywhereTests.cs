/*
 * Drives the loading screen with commands and follows its message, its two icons and its progress
 * slider from the first frame until the screen is gone, then checks the main camera that the menu
 * starts with.
 */
using Assets.Scripts.SniperCity.Behaviour.Managers;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SniperCity.Tests
{
    /// <summary>
    /// The loading screen and the pixel density camera.
    /// </summary>
    public class AnywhereTests : GameTest
    {
        [Fact]
        public void LoaderShowsLoadingThenDoneAndGoesAway()
        {
            Play("load 1");
            Assert.Equal("LOADING...", TextOf("LoadingScreen/Message"));
            Assert.True(Find<Beginning>().Icon.gameObject.activeSelf);
            Assert.False(Find<Done>().Icon.gameObject.activeSelf);
            Slider progress = Find<Progress>().Slider;
            Assert.Equal(0f, progress.value);

            // An empty command is run here, and progress has to be above zero after it.
            Play("");
            Assert.True(progress.value > 0f);
            // At most ten more frames pass while no GameManager exists, so a load that never ends
            // fails the next assertion instead of hanging the test.
            for (int i = 0; i < 10 && Find<GameManager>() == null; i++)
            {
                Engine.Frame();
            }
            Assert.NotNull(Find<GameManager>());
            Assert.Equal("DONE", TextOf("LoadingScreen/Message"));
            Assert.True(Find<Done>().Icon.gameObject.activeSelf);
            Assert.Equal(1f, progress.value);

            Play("wait 2");
            Assert.Null(Find<LoadingScreenManger>());
        }

        [Fact]
        public void PixelDensityCameraFollowsTheScreenHeight()
        {
            Assert.Equal(5.4f, Camera.main.orthographicSize, 3);
        }
    }
}
