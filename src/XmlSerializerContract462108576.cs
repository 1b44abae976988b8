#pragma warning disable 1591

namespace PELMEDEX.Supervisor.SystemStats.Module {
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    using PELMEDEX.Supervisor.SystemStats.Module.QueuesView;
    
    
    /// <summary>
    /// Maps the license statistics view settings type to its prebuilt serializer. This covers only
    /// LicenseStatistics_PersistenceModel.
    /// </summary>
    internal class XmlSerializerContract462108576 : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new PELMEDEX.Supervisor.SystemStats.Module.XmlSerializationReaderLicenseStatistics_PersistenceModel462108576();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new PELMEDEX.Supervisor.SystemStats.Module.XmlSerializationWriterLicenseStatistics_PersistenceModel462108576();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built in a local and published only if the field is still null. A
                // racing reader may build a second table, but both hold the same entries, so
                // either result is fine.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key is the full type name, then "::", then an empty namespace. It has to
                    // match the key that XmlSerializer builds for this type, or the lookup falls
                    // back to runtime code generation.
                    _tmp["PELMEDEX.Supervisor.SystemStats.Module.LicenseStatistics_PersistenceModel::"] = "Read11_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Uses the same key as ReadMethods. Read and write entries must stay paired on
                    // the same type key.
                    _tmp["PELMEDEX.Supervisor.SystemStats.Module.LicenseStatistics_PersistenceModel::"] = "Write11_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add throws on a duplicate key, but _tmp is always fresh here, so only this
                    // one entry is ever added.
                    _tmp.Add("PELMEDEX.Supervisor.SystemStats.Module.LicenseStatistics_PersistenceModel::", new PELMEDEX.Supervisor.SystemStats.Module.LicenseStatistics_PersistenceModelSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only an exact type match counts. Subclasses of the model are not covered, because the
        /// test uses == and not IsAssignableFrom.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(PELMEDEX.Supervisor.SystemStats.Module.LicenseStatistics_PersistenceModel))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call, and null for any type CanSerialize rejects.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(PELMEDEX.Supervisor.SystemStats.Module.LicenseStatistics_PersistenceModel))) {
                return new PELMEDEX.Supervisor.SystemStats.Module.LicenseStatistics_PersistenceModelSerializer();
            }
            return null;
        }
    }
}

#pragma warning restore 1591
