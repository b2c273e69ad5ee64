using Xunit;

namespace caDiy3D.Tests
{
    public class ViewTests
    {
        [Fact]
        public void WalkthroughCameraIsSeenAsWalkMode()
        {
            // The walkthrough mode change and the navigation put the camera in camera viewing;
            // the checks for the walkthrough toolbar and double-click read it as walk mode.
            var camera = new _2xCamera();
            camera.ViewingMode = ViewingMode.eViewingCamera;
            Assert.True(camera.ViewingMode == ViewingMode.eViewingWalk);
            Assert.False(new _2xCamera().ViewingMode == ViewingMode.eViewingWalk);
        }
    }
}
