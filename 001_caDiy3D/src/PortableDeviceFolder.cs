using System.Collections;
using System.Collections.Generic;



namespace caDiy3D
{
    // Represents a folder on a Windows Portable Device
    public class PortableDeviceFolder : PortableDeviceObject
    {
        // Constructor
        public PortableDeviceFolder(string id, string name)  : base (id, name)
        {
            // Starts empty, never null; GetAllContents and SerchFolder append the objects they
            // find.
            this.Files = new List<PortableDeviceObject>();
        }

        // A collection of files contained by the folder
        public IList<PortableDeviceObject> Files { get; set; }
        
    }
}
