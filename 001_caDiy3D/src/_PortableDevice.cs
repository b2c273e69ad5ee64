/*
 * Wraps the Windows Portable Devices COM interop API for one device and for the list of attached
 * devices. PortableDeviceCollection.Refresh asks the device manager for device IDs and makes one
 * PortableDevice per ID. Each PortableDevice opens its device with Connect and then uses the
 * device's content interface. Through it, the class walks the object tree into
 * PortableDeviceFolder and PortableDeviceFile objects, finds a named folder, reads and caches the
 * model name, creates folders, downloads, deletes and uploads files. Property keys are built by
 * hand from a GUID and a pid. WrapObject is the one place that reads an object's name and decides
 * whether it is a folder or a file.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.ObjectModel;
using PortableDeviceApiLib;



namespace caDiy3D
{
    /// <summary>
    /// Represents a single Portable WPD device
    /// </summary>
    public class PortableDevice
    {
        /// <summary>
        /// One COM device object per instance, created in the constructor and reused across Connect
        /// and Disconnect.
        /// </summary>
        readonly PortableDeviceClass m_device;
        /// <summary>
        /// Guards Connect and Disconnect so the device is opened or closed at most once in a row.
        /// GetModelName also checks it before reading from the device.
        /// </summary>
        private bool          IsConnected = false;
        /// <summary>
        /// Cache for GetModelName; an empty string means not read yet.
        /// </summary>
        string m_ModelName;

        /// <summary>
        /// The device Id
        /// </summary>
        public string DeviceId { get; set; }

        // Internal exposure of the portable device class
        internal PortableDeviceClass PortableDeviceClass
        {
            get { return m_device; }
        }

        // Constructor
        public PortableDevice(string deviceId)
        {
            m_device = new PortableDeviceClass();
            this.DeviceId = deviceId;
            m_ModelName = "";
        }

        // Opens a connection to the live device
        public void Connect()
        {
           
            if (!this.IsConnected)
            {
                // Opens with an empty client-information value set.
                IPortableDeviceValues clientInfo = new PortableDeviceTypesLib.PortableDeviceValuesClass() as IPortableDeviceValues;
                m_device.Open(this.DeviceId, clientInfo);
                this.IsConnected = true;
            }
           
        }

        // Closes a connection to the live device
        public void Disconnect()
        {
            if (this.IsConnected)
            {
                m_device.Close();
                this.IsConnected = false;
            }
        }

        // Returns a root folder holding all of the device's contents
        public PortableDeviceFolder GetAllContents()
        {
            // "DEVICE" is the ID the enumeration starts from; GetModelName reads its properties
            // from the same ID.
            var root = new PortableDeviceFolder("DEVICE", "DEVICE");
            IPortableDeviceContent content;
            m_device.Content(out content);
            EnumerateContents(ref content, root);
            return root;
        }

        // Enumerates the contents
        static void EnumerateContents(ref IPortableDeviceContent content, PortableDeviceFolder parent)
        {
            // Get the properties of the object
            IPortableDeviceProperties properties;
            content.Properties(out properties);

            // Enumerate the items contained by the current object
            IEnumPortableDeviceObjectIDs objectIds;
            content.EnumObjects(0,                  // Starting from zero
                                parent.Id,          // The current object's ID
                                null,               // No Filter
                                out objectIds);

            // Call Next() repeatedly
            uint fetched = 0;
            do
            {
                string objectId;
                // Fetches one object ID at a time; fetched drops to 0 once the enumerator is
                // exhausted, which ends the loop.
                objectIds.Next(1, out objectId, ref fetched);
                if (fetched > 0)
                {
                    // Wrap the object to make it more user friendly
                    var value = WrapObject(properties, objectId);
                    parent.Files.Add(value);

                    // If the object is a folder, recurse it
                    if (value is PortableDeviceFolder)
                        EnumerateContents(ref content, (PortableDeviceFolder)value);
                }
            }
            while (fetched > 0);
        }

        /// <summary>
        /// Walks the top level of the device and takes the first folder whose name does not start
        /// with "sd", ignoring case. It stores that folder's ID in top_folder_id. Inside it, it
        /// looks for a direct child folder named folder_name and adds only that folder's direct
        /// files to its Files list. It returns null when no such folder is found; top_folder_id is
        /// still set in that case.
        /// </summary>
        public PortableDeviceFolder SerchFolder(string folder_name, ref string top_folder_id)
        {
            PortableDeviceFolder retfolder = null;
            var root = new PortableDeviceFolder("DEVICE", "DEVICE");
            IPortableDeviceContent content;
            m_device.Content(out content);

            IPortableDeviceProperties properties;
            content.Properties(out properties);

            IEnumPortableDeviceObjectIDs objectIds;
            content.EnumObjects(0,                  // Starting from zero
                                root.Id,          // The current object's ID
                                null,               // No Filter
                                out objectIds);
            uint fetched = 0;
            do
            {
                string objectId;
                objectIds.Next(1, out objectId, ref fetched);
                if (fetched > 0)
                {
                    var value = WrapObject(properties, objectId);
                    if (value.Name.Substring(0, 2).ToLower() != "sd")
                    {
                        if (value is PortableDeviceFolder)
                        {
                            top_folder_id =  value.Id;
                            // Reuses objectIds and fetched for the inner listing. The outer loop
                            // is never resumed after this, because of the break below.
                            content.EnumObjects(0,                  // Starting from zero
                                                value.Id,          // The current object's ID
                                                null,               // No Filter
                                                out objectIds);
                            fetched = 0;
                            do
                            {
                                objectIds.Next(1, out objectId, ref fetched);
                                if (fetched > 0)
                                {
                                    value = WrapObject(properties, objectId);
                                    if ((value.Name == folder_name) && (value is PortableDeviceFolder))
                                    {
                                        retfolder = (PortableDeviceFolder)value;
                                        content.EnumObjects(0,                  // Starting from zero
                                                            retfolder.Id,          // The current object's ID
                                                            null,               // No Filter
                                                            out objectIds);
                                        fetched = 0;
                                        do
                                        {
                                            objectIds.Next(1, out objectId, ref fetched);
                                            if (fetched > 0)
                                            {
                                                value = WrapObject(properties, objectId);
                                                if (value is PortableDeviceFile)
                                                {
                                                    retfolder.Files.Add(value);
                                                }
                                            }
                                        } while (fetched > 0);
                                        break;
                                    }
                                }
                            } while (fetched > 0);
                            // Only the first qualifying top-level folder is searched, whether or
                            // not the named folder was found in it.
                            break;
                        }
                    }
                }
            }
            while (fetched > 0);

            return retfolder;
        }
        /// <summary>
        /// Returns the cached name when there is one, and "" when nothing is cached and the device
        /// is not connected. Otherwise it reads one string property of the device object, caches it
        /// and returns it. An empty result is not cached, so it is read again on the next call.
        /// </summary>
        public string GetModelName()
        {
            if (m_ModelName != "")
            {
                return m_ModelName;
            }
            if (!this.IsConnected)
            {
                return "";
            }
            IPortableDeviceContent content;
            m_device.Content(out content);

            IPortableDeviceProperties properties;
            content.Properties(out properties);

            IPortableDeviceValues values;
            properties.GetValues("DEVICE", null, out values);

            _tagpropertykey key = new _tagpropertykey();
            key.fmtid = new Guid(0x26D4979A, 0xE643, 0x4626, 0x9E, 0x2B, 0x73, 0x6D,0xC0, 0xC9, 0x2F, 0xDC);
            key.pid = 8;
           
            String modelname;

            values.GetStringValue(ref key, out modelname);

            m_ModelName = modelname;

            return modelname;
        }


        /// <summary>
        /// Creates a folder object under the given parent. The new object's ID is written to
        /// folder_id. Any exception from the device is swallowed, and the method returns false.
        /// </summary>
        public bool CreateFolder(string folder_name, string paretnt_object_id, ref string folder_id)
        { 
            bool  ret = false;

            IPortableDeviceContent content;
            m_device.Content(out content);

            IPortableDeviceValues values = GetRequiredPropertiesForFolderType(folder_name, paretnt_object_id);

              try
              {
                  content.CreateObjectWithPropertiesOnly(values,ref  folder_id);
                  ret = true;
              }
              catch 
              {
              }
            return ret;
        }

        // Downloads the specified resource from the device
        public void DownloadFile(PortableDeviceFile file, string saveToPath)
        {
            IPortableDeviceContent content;
            m_device.Content(out content);

            IPortableDeviceResources resources;
            content.Transfer(out resources);

            IStream wpdStream;
            uint optimalTransferSizeBytes = 0;
            _tagpropertykey tmpKey = new _tagpropertykey();
            tmpKey.fmtid = new Guid(0xE81E79BE, 0x34F0, 0x41BF, 0xB5, 0x3F, 0xF1, 0xA0, 0x6A, 0xE8, 0x78, 0x42);
            tmpKey.pid = 0;
            // Opens a read stream on the object's resource for the key built above. Access mode 0
            // requests read access.
            resources.GetStream(file.Id, ref tmpKey, 0, ref optimalTransferSizeBytes, out wpdStream);

            var sourceStream = (System.Runtime.InteropServices.ComTypes.IStream)wpdStream;

            // Write the contents of the device file to the destination file
            var fileName = Path.GetFileName(file.Id);
            var targetStream = new FileStream(Path.Combine(saveToPath, fileName), FileMode.Create, FileAccess.Write);
            // The unsafe block lets the code pass the address of the local bytesRead to
            // IStream.Read, which reports the byte count through a pointer; the project has to
            // allow unsafe code.
            unsafe
            {
                var buffer = new byte[1024];
                int bytesRead;
                do
                {
                    // Reads up to 1024 bytes per call and writes exactly the count reported. The
                    // loop ends after a read that returns 0 bytes.
                    sourceStream.Read(buffer, 1024, new IntPtr(&bytesRead));
                    targetStream.Write(buffer, 0, bytesRead);
                } while (bytesRead > 0);
            }
            targetStream.Close();
        }

        // Deletes the specified file from the device
        public void DeleteFile(PortableDeviceFile file)
        {
            // Delete takes a collection of PROPVARIANTs, so the object ID string is first turned
            // into one and added as the only entry.
            PortableDeviceApiLib.tag_inner_PROPVARIANT varFileName = new PortableDeviceApiLib.tag_inner_PROPVARIANT(); ;
            StringToPropVariant(file.Id, out varFileName);

            IPortableDevicePropVariantCollection objectIDs = new PortableDeviceTypesLib.PortableDevicePropVariantCollectionClass() as IPortableDevicePropVariantCollection;
            objectIDs.Add(ref varFileName);

            IPortableDeviceContent content;
            m_device.Content(out content);

            IPortableDevicePropVariantCollection results = null;
            // Options 0 is passed to the device, and the per-object results are not inspected.
            content.Delete(0, objectIDs, ref results);
        }

        // Copies a file to the device
        public void TransferContentToDevice(string fileName, string parentObjectId)
        {
            IPortableDeviceContent content;
            m_device.Content(out content);

            // Builds the new object's parent, size and name properties from the local file before
            // creating the object.
            IPortableDeviceValues values = this.GetRequiredPropertiesForContentType(fileName, parentObjectId);

            IStream tempStream;
            uint optimalTransferSizeBytes = 0;
            string cookie = null;
            // Creates the object and returns a write stream plus the device's preferred transfer
            // size, which is used below as the buffer and chunk size.
            content.CreateObjectWithPropertiesAndData(values, out tempStream, ref optimalTransferSizeBytes, ref cookie);

            var targetStream = (System.Runtime.InteropServices.ComTypes.IStream)tempStream;
            // Any failure while copying skips Commit and is passed on to the caller.
            try
            {
                using (var sourceStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    var buffer = new byte[(int)optimalTransferSizeBytes];
                    int bytesRead;
                    do
                    {
                        bytesRead = sourceStream.Read(buffer, 0, (int)optimalTransferSizeBytes);

                        // A 4-byte unmanaged slot receives the written-byte count from each Write
                        // and is freed right after.
                        IntPtr pcbWritten = Marshal.AllocHGlobal(4);
                        // Read never returns more than the requested size, so both branches write
                        // exactly bytesRead bytes. The final pass writes 0 bytes and ends the
                        // loop.
                        if (bytesRead < (int)optimalTransferSizeBytes)
                            targetStream.Write(buffer, bytesRead, pcbWritten);
                        else
                            targetStream.Write(buffer, (int)optimalTransferSizeBytes, pcbWritten);
                        Marshal.FreeHGlobal(pcbWritten);
                    }
                    while (bytesRead > 0);
                }
            
                // The data becomes a finished object on the device only after Commit; it is
                // reached only when the whole copy succeeded.
                targetStream.Commit(0);
            }
            finally
            {
                // Releases the COM stream whether or not the copy and Commit succeeded.
                Marshal.ReleaseComObject(tempStream);
            }
        }

        // Gets the required property key/values for the specified folder type
        private IPortableDeviceValues GetRequiredPropertiesForFolderType(string folder_name, string parentObjectId)
        {
            var values = new PortableDeviceTypesLib.PortableDeviceValuesClass() as IPortableDeviceValues;

            // Required properties
            
            _tagpropertykey key = new _tagpropertykey();
            key.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            key.pid = 3;
            values.SetStringValue(ref key, parentObjectId);
            key = new _tagpropertykey();
            key.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            key.pid = 12;
            values.SetStringValue(ref key, folder_name);
            key = new _tagpropertykey();
            key.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            key.pid = 4;
            values.SetStringValue(ref key, folder_name);
            key = new _tagpropertykey();
            key.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            key.pid = 7;
            Guid guidCategory = new Guid(0x27E2E392, 0xA111, 0x48E0, 0xAB, 0x0C, 0xE1, 0x77, 0x05, 0xA0, 0x5F, 0x85); // WPD_CONTENT_TYPE_FOLDER
            values.SetGuidValue(ref key, ref guidCategory);

            return values;
        }

        // Gets the required property key/values for the specified content type
        private IPortableDeviceValues GetRequiredPropertiesForContentType(string fileName, string parentObjectId)
        {
            var values = new PortableDeviceTypesLib.PortableDeviceValuesClass() as IPortableDeviceValues;

            // Required properties
            _tagpropertykey key = new _tagpropertykey();
            key.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            key.pid = 3;
            values.SetStringValue(ref key, parentObjectId);

            var info = new FileInfo(fileName);

            key = new _tagpropertykey();
            key.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            key.pid = 11;
            values.SetUnsignedLargeIntegerValue(ref key, (ulong)info.Length);
            key = new _tagpropertykey();
            key.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            key.pid = 12;
            values.SetStringValue(ref key, Path.GetFileName(fileName));
            key = new _tagpropertykey();
            key.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            key.pid = 4;
            values.SetStringValue(ref key, Path.GetFileName(fileName));

            return values;
        }

        // Converts a string value to a PROPVARIANT
        private static void StringToPropVariant(string value, out PortableDeviceApiLib.tag_inner_PROPVARIANT propvarValue)
        {
            var values = new PortableDeviceTypesLib.PortableDeviceValuesClass() as IPortableDeviceValues;

            _tagpropertykey key = new _tagpropertykey();
            key.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            key.pid = 2;
            values.SetStringValue(ref key, value);

            values.GetValue(ref key, out propvarValue);
        }

        // Wraps the specified object as a file or folder
        private static PortableDeviceObject WrapObject(IPortableDeviceProperties properties, string objectId)
        {
            // Get the properties of the object
            IPortableDeviceKeyCollection keys;
            // Requests every property the object supports, so the name and content type below can
            // be read from one value set.
            properties.GetSupportedProperties(objectId, out keys);
            IPortableDeviceValues values;
            properties.GetValues(objectId, keys, out values);

            string name;
            var tmpKey = new _tagpropertykey();
            tmpKey.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            tmpKey.pid = 4;
           
            values.GetStringValue(ref tmpKey, out name);

            // When the first name property is empty, the name is taken from the pid-12 property
            // instead.
            if (name == "")
            {

                tmpKey = new _tagpropertykey();
                tmpKey.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
                tmpKey.pid = 12;

                values.GetStringValue(ref tmpKey, out name);
            }
            tmpKey = new _tagpropertykey();
            tmpKey.fmtid = new Guid(0xEF6B490D, 0x5CD8, 0x437A, 0xAF, 0xFC, 0xDA, 0x8B, 0x60, 0xEE, 0x4A, 0x3C);
            tmpKey.pid = 7;

            Guid contentType;
            values.GetGuidValue(ref tmpKey, out contentType);

            Guid WPD_CONTENT_TYPE_FOLDER = new Guid("27E2E392-A111-48E0-AB0C-E17705A05F85");
            Guid WPD_CONTENT_TYPE_FUNCTIONAL_OBJECT = new Guid("99ED0160-17FF-4C44-9D98-1D7A6F941921");
            // Folders and functional objects can hold further objects
            if (contentType == WPD_CONTENT_TYPE_FOLDER || contentType == WPD_CONTENT_TYPE_FUNCTIONAL_OBJECT)
            {
                
                return new PortableDeviceFolder(objectId, name);
            }
            
            return new PortableDeviceFile(objectId, name);
        }
    }

    /// <summary>
    /// Represents a collection of all of the detected Portable WPD devices
    /// </summary>
    public class PortableDeviceCollection : Collection<PortableDevice>
    {
        /// <summary>
        /// One device manager per collection, reused by each Refresh.
        /// </summary>
        readonly PortableDeviceManagerClass m_deviceManager;

        // Constructor
        public PortableDeviceCollection()
        {
            m_deviceManager = new PortableDeviceManagerClass();
        }

        // Adds all connected portable devices to the collection
        public void Refresh()
        {
            try
            {
                m_deviceManager.RefreshDeviceList();

                string[] deviceIdArray = null;
                uint pnpDeviceIDCount = 1;
                // Called first with a null array, so it only returns the device count in
                // pnpDeviceIDCount.
                m_deviceManager.GetDevices(deviceIdArray, ref pnpDeviceIDCount);

                if (pnpDeviceIDCount == 0)
                    return;

                // Retrieve the device ids
                deviceIdArray = new string[pnpDeviceIDCount];
                // Second call with an array of that size receives the device ID strings.
                m_deviceManager.GetDevices(deviceIdArray, ref pnpDeviceIDCount);

                // Create the list of devices
                foreach (var deviceId in deviceIdArray)
                    this.Add(new PortableDevice(deviceId));
            }
            catch
            {
            }
        }
    }



 

  }
