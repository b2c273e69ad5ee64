namespace caDiy3D
{
    // Represents a file on a Windows Portable Device
    public class PortableDeviceFile : PortableDeviceObject
    {
        // Constructor
        public PortableDeviceFile(string id, string name)  : base (id, name)
        {
             
        }
        
    }
}
