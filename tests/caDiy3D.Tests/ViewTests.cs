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

            // A drawing saved in walkthrough reopens in walkthrough.
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(_2xCamera));
            var text = new System.IO.StringWriter();
            serializer.Serialize(text, camera);
            var read = (_2xCamera)serializer.Deserialize(new System.IO.StringReader(text.ToString()));
            Assert.True(read.ViewingMode == ViewingMode.eViewingWalk);
        }
    }
}
