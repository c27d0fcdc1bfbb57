// Stand-in for System.Management (WMI), which has no provider here. It serves the root\WMI
// brightness classes from a monitor file whose path the environment variable GALRONIX_MONITOR
// gives: the first line lists the brightness levels, the second holds the current brightness.
// Without the file a query finds no instance; a file that can't be read as a monitor makes the
// query throw, as WMI does where brightness isn't supported.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path)
        {
        }
    }

    public class SelectQuery
    {
        public SelectQuery(string queryString)
        {
            QueryString = queryString;
        }

        internal string QueryString { get; }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly SelectQuery _query;

        public ManagementObjectSearcher(ManagementScope scope, SelectQuery query)
        {
            _query = query;
        }

        public ManagementObjectCollection Get()
        {
            var found = new List<ManagementObject>();
            string path = Environment.GetEnvironmentVariable("GALRONIX_MONITOR");
            if (_query.QueryString.Contains(" FROM WmiMonitorBrightness") && File.Exists(path))
            {
                string[] lines = File.ReadAllLines(path);
                byte[] levels = lines[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(byte.Parse).ToArray();
                found.Add(new ManagementObject(path, levels, byte.Parse(lines[1])));
            }
            return new ManagementObjectCollection(found);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        private readonly string _path;
        private readonly byte[] _levels;
        private readonly byte _current;

        internal ManagementObject(string path, byte[] levels, byte current)
        {
            _path = path;
            _levels = levels;
            _current = current;
        }

        public object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "CurrentBrightness": return _current;
                case "Level": return _levels;
                default: throw new ArgumentException("Not found: " + propertyName);
            }
        }

        /// <summary>WmiSetBrightness(timeout, level) writes the new current brightness to the monitor file.</summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            if (methodName != "WmiSetBrightness")
                throw new ArgumentException("Not found: " + methodName);
            File.WriteAllLines(_path, new[] { string.Join(" ", _levels), Convert.ToByte(args[1]).ToString() });
            return null;
        }
    }
}
