// Stand-in for Windows WMI (System.Management), written for this project; it answers WMI
// queries from Linux machine data. Only the members the project's callers use are here:
// ManagementObjectSearcher(scope, query), Get(), enumeration of the collection, the property
// indexer / GetPropertyValue, Dispose and ManagementException.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException() { }
        public ManagementException(string message) : base(message) { }
        public ManagementException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ManagementBaseObject : IDisposable
    {
        private readonly string className;
        private readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(string className, Dictionary<string, object> properties)
        {
            this.className = className;
            this.properties = new Dictionary<string, object>(properties, StringComparer.OrdinalIgnoreCase);
        }

        // Like WMI, asking for a property the class does not have throws "Not found".
        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
        }

        public object GetPropertyValue(string propertyName)
        {
            object value;
            if (propertyName == null || !properties.TryGetValue(propertyName, out value))
                throw new ManagementException("Not found (" + className + "." + propertyName + ")");
            return value;
        }

        public string ClassName
        {
            get { return className; }
        }

        public void Dispose() { }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(string className, Dictionary<string, object> properties)
            : base(className, properties) { }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        // Same shape as the Windows class, so code compiled against either binds to this one.
        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(items);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose() { }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementObject> items;
            private int position = -1;

            internal ManagementObjectEnumerator(List<ManagementObject> items)
            {
                this.items = items;
            }

            public ManagementBaseObject Current
            {
                get
                {
                    if (position < 0 || position >= items.Count)
                        throw new InvalidOperationException();
                    return items[position];
                }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                if (position < items.Count)
                    position++;
                return position < items.Count;
            }

            public void Reset()
            {
                position = -1;
            }

            public void Dispose() { }
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string scope;
        private readonly string queryText;

        public ManagementObjectSearcher(string queryString) : this(@"root\CIMV2", queryString) { }

        public ManagementObjectSearcher(string scope, string queryString)
        {
            this.scope = scope;
            this.queryText = queryString;
        }

        public ManagementObjectCollection Get()
        {
            string ns = (scope ?? "").Replace('/', '\\').TrimStart('\\');
            if (ns.Length > 0 && !ns.EndsWith(@"root\cimv2", StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Invalid namespace");

            WqlQuery query = WqlQuery.Parse(queryText);
            List<ManagementObject> result = new List<ManagementObject>();
            foreach (Dictionary<string, object> row in LinuxMachineData.Rows(query.ClassName))
            {
                if (query.Matches(row))
                    result.Add(new ManagementObject(query.ClassName, row));
            }
            return new ManagementObjectCollection(result);
        }

        public void Dispose() { }
    }
}
