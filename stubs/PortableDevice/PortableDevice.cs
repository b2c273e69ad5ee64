// Stand-in for the Windows Portable Devices COM interop (Interop.PortableDeviceApiLib / Interop.PortableDeviceTypesLib):
// only the types and members the program calls. The device manager finds no device, so no device is ever opened;
// the value bag and the PROPVARIANT collection work as plain in-memory stores.
using System;
using System.Collections.Generic;

namespace PortableDeviceApiLib
{
    public struct _tagpropertykey
    {
        public Guid fmtid;
        public uint pid;
    }

    /// <summary>Opaque value holder; here it carries the managed value.</summary>
    public struct tag_inner_PROPVARIANT
    {
        internal object Value;
    }

    public interface IStream : System.Runtime.InteropServices.ComTypes.IStream { }

    public interface IPortableDeviceKeyCollection { }

    public interface IPortableDevicePropVariantCollection
    {
        void Add(ref tag_inner_PROPVARIANT pValue);
    }

    public interface IPortableDeviceValues
    {
        void GetStringValue(ref _tagpropertykey key, out string pValue);
        void SetStringValue(ref _tagpropertykey key, string Value);
        void GetGuidValue(ref _tagpropertykey key, out Guid pValue);
        void SetGuidValue(ref _tagpropertykey key, ref Guid Value);
        void SetUnsignedLargeIntegerValue(ref _tagpropertykey key, ulong Value);
        void GetValue(ref _tagpropertykey key, out tag_inner_PROPVARIANT pValue);
    }

    public interface IEnumPortableDeviceObjectIDs
    {
        void Next(uint cObjects, out string pObjIDs, ref uint pcFetched);
    }

    public interface IPortableDeviceProperties
    {
        void GetSupportedProperties(string pszObjectID, out IPortableDeviceKeyCollection ppKeys);
        void GetValues(string pszObjectID, IPortableDeviceKeyCollection pKeys, out IPortableDeviceValues ppValues);
    }

    public interface IPortableDeviceResources
    {
        void GetStream(string pszObjectID, ref _tagpropertykey key, uint dwMode, ref uint pdwOptimalBufferSize, out IStream ppStream);
    }

    public interface IPortableDeviceContent
    {
        void EnumObjects(uint dwFlags, string pszParentObjectID, IPortableDeviceValues pFilter, out IEnumPortableDeviceObjectIDs ppenum);
        void Properties(out IPortableDeviceProperties ppProperties);
        void Transfer(out IPortableDeviceResources ppResources);
        void CreateObjectWithPropertiesOnly(IPortableDeviceValues pValues, ref string ppszObjectID);
        void CreateObjectWithPropertiesAndData(IPortableDeviceValues pValues, out IStream ppData, ref uint pdwOptimalWriteBufferSize, ref string ppszCookie);
        void Delete(uint dwOptions, IPortableDevicePropVariantCollection pObjectIDs, ref IPortableDevicePropVariantCollection ppResults);
    }

    /// <summary>No devices are attached: the list is always empty.</summary>
    public class PortableDeviceManagerClass
    {
        public virtual void RefreshDeviceList() { }

        // Called first with no array to get the count, then with an array of that size.
        public virtual void GetDevices(string[] pPnPDeviceIDs, ref uint pcPnPDeviceIDs)
        {
            pcPnPDeviceIDs = 0;
        }
    }

    /// <summary>A device connection; as there is no device, Open fails and nothing else can be reached.</summary>
    public class PortableDeviceClass
    {
        public virtual void Open(string pszPnPDeviceID, IPortableDeviceValues pClientInfo)
        {
            throw new System.Runtime.InteropServices.COMException("Portable device not found: " + pszPnPDeviceID);
        }

        public virtual void Close() { }

        public virtual void Content(out IPortableDeviceContent ppContent)
        {
            throw new InvalidOperationException("The portable device is not open.");
        }
    }
}

namespace PortableDeviceTypesLib
{
    using PortableDeviceApiLib;

    /// <summary>In-memory property bag keyed by (fmtid, pid).</summary>
    public class PortableDeviceValuesClass : IPortableDeviceValues
    {
        readonly Dictionary<_tagpropertykey, object> m_Values = new Dictionary<_tagpropertykey, object>();

        object Get(_tagpropertykey key)
        {
            object v;
            if (!m_Values.TryGetValue(key, out v)) throw new System.Runtime.InteropServices.COMException("Element not found.", unchecked((int)0x80070490));
            return v;
        }

        public virtual void GetStringValue(ref _tagpropertykey key, out string pValue) { pValue = (string)Get(key); }
        public virtual void SetStringValue(ref _tagpropertykey key, string Value) { m_Values[key] = Value; }
        public virtual void GetGuidValue(ref _tagpropertykey key, out Guid pValue) { pValue = (Guid)Get(key); }
        public virtual void SetGuidValue(ref _tagpropertykey key, ref Guid Value) { m_Values[key] = Value; }
        public virtual void SetUnsignedLargeIntegerValue(ref _tagpropertykey key, ulong Value) { m_Values[key] = Value; }
        public virtual void GetValue(ref _tagpropertykey key, out tag_inner_PROPVARIANT pValue)
        {
            pValue = new tag_inner_PROPVARIANT { Value = Get(key) };
        }
    }

    public class PortableDevicePropVariantCollectionClass : IPortableDevicePropVariantCollection
    {
        readonly List<tag_inner_PROPVARIANT> m_Items = new List<tag_inner_PROPVARIANT>();

        public virtual void Add(ref tag_inner_PROPVARIANT pValue) { m_Items.Add(pValue); }
    }
}
