/*
 * Keeps an INI-style file in memory as a case-insensitive table of sections, where each section is
 * a case-insensitive table mapping keys to string values. The constructor parses the file once
 * through LoadValues and SetStrings. After that, every read and write acts only on the in-memory
 * tables, and nothing reaches disk until UpdateFile rewrites the whole file. The typed Read
 * overloads go through the string Read and return their default on missing, empty or unparsable
 * text. The typed Write overloads store Convert.ToString text. Binary data is kept as Base64 text,
 * and objects are binary-serialized into that form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Att_RemoteServer
{
    public class IniFile
    {
        //----------------------------------------------------------------------
        //----------------------Methods
        //----------------------------------------------------------------------
        public IniFile(string fileName)
        {
            m_fileName = fileName;

            // The case-insensitive comparer makes "[Main]" and "[main]" the same section and
            // "Port" and "port" the same key, both when loading and in every later call.
            m_sections = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
            // Loading happens only here, so the tables reflect the file as it was at construction;
            // later changes on disk are not seen.
            LoadValues();
        }

        private Hashtable AddSection(string item)
        {
            Hashtable sectionHt = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
            // This always installs a fresh empty table, so a section header that appears twice in
            // the file replaces the first one, and keys read under the first occurrence are lost.
            m_sections[item] = sectionHt;
            return sectionHt;
        }

        public void DeleteKey(string sectionName, string keyName)
        {
            // A missing section or key makes this a no-op rather than an error.
            if (m_sections.ContainsKey(sectionName))
            {
                ((Hashtable)m_sections[sectionName]).Remove(keyName);
            }
        }

        public void EraseSection(string sectionName)
        {
            m_sections.Remove(sectionName);
        }

        ~IniFile() 
        {
            m_sections.Clear();
            m_sections = null;
        }

        public bool KeyExists(string sectionName, string keyName)
        {
            if (!m_sections.ContainsKey(sectionName))
            {
                return false;
            }

            return ((Hashtable)m_sections[sectionName]).ContainsKey(keyName);
        }

        private void LoadValues()
        {
            // A blank file name or a missing file leaves both tables empty without raising an
            // error, so a new file can be built up with Write and UpdateFile.
            if (m_fileName.Trim() != "" && File.Exists(m_fileName))
            {
                using (StreamReader sr = new StreamReader(m_fileName))
                {
                    // The using block closes the reader even when SetStrings throws.
                    this.SetStrings(sr);
                }
            }
        }

        public bool Read(string sectionName, string keyName, bool defaultValue)
        {
            // Passing "" as the fallback means an absent key and a present but empty value both
            // end in defaultValue.
            string value = this.Read(sectionName, keyName, "");

            if (value != null && "" != value)
            {
                bool returnValue = false;
                // bool.TryParse accepts "True" or "false" in any case, matching what Write(bool)
                // stores; text such as "1" or "yes" fails and yields defaultValue.
                if (bool.TryParse(value, out returnValue))
                {
                    return returnValue;
                }
                else
                {
                    return defaultValue;
                }
            }

            return defaultValue;
        }

        public DateTime Read(string sectionName, string keyName, DateTime defaultValue)
        {
            string value = this.Read(sectionName, keyName, "");

            if (value != null && "" != value)
            {
                DateTime returnValue = DateTime.MinValue;
                // Parsing uses the current culture, as Convert.ToString does in Write(DateTime),
                // so a value round-trips only while the culture stays the same.
                if (DateTime.TryParse(value, out returnValue))
                {
                    return returnValue;
                }
                else
                {
                    return defaultValue;
                }
            }

            return defaultValue;
        }

        public double Read(string sectionName, string keyName, double defaultValue)
        {
            string value = this.Read(sectionName, keyName, "");

            if (value != null && "" != value)
            {
                double returnValue = 0;
                // Parsing is culture-dependent, so "1.5" written under one culture may fail under
                // another and fall back to defaultValue.
                if (double.TryParse(value, out returnValue))
                {
                    return returnValue;
                }
                else
                {
                    return defaultValue;
                }
            }

            return defaultValue;
        }

        public long Read(string sectionName, string keyName, int defaultValue)
        {
            string value = this.Read(sectionName, keyName, "");

            if (value != null && "" != value)
            {
                int returnValue = 0;
                // Parsing is done as int, so text outside the int range, such as "3000000000",
                // returns defaultValue even though the method returns long.
                if (int.TryParse(value, out returnValue))
                {
                    return returnValue;
                }
                else
                {
                    return defaultValue;
                }
            }

            return defaultValue;
        }

        public long Read(string sectionName, string keyName, long defaultValue)
        {
            string value = this.Read(sectionName, keyName, "");

            if (value != null && "" != value)
            {
                long returnValue = 0;
                if (long.TryParse(value, out returnValue))
                {
                    return returnValue;
                }
                else
                {
                    return defaultValue;
                }
            }

            return defaultValue;
        }

        public float Read(string sectionName, string keyName, float defaultValue)
        {
            string value = this.Read(sectionName, keyName, "");

            if (value != null && "" != value)
            {
                float returnValue = 0;
                if (float.TryParse(value, out returnValue))
                {
                    return returnValue;
                }
                else
                {
                    return defaultValue;
                }
            }

            return defaultValue;
        }

        public string Read(string sectionName, string keyName, string defaultValue)
        {
            // The Hashtable indexer returns null for an absent key instead of throwing, so no
            // separate existence check is needed.
            Hashtable sectionHt = (Hashtable)m_sections[sectionName];

            if (sectionHt == null)
            {
                return defaultValue;
            }

            // Values are always stored as strings by SetStrings and Write(string), so this cast
            // holds; a null stored through Write(string) also falls back to defaultValue.
            string returnValue = (string)sectionHt[keyName];
            if (returnValue == null)
            {
                return defaultValue;
            }

            return returnValue;
        }

        public byte[] ReadBinary(string sectionName, string keyName)
        {
            string value = this.Read(sectionName, keyName, "");

            if (value != null && "" != value)
            {
                // FromBase64String throws FormatException when the stored text is not valid
                // Base64, while an absent or empty value returns null instead.
                return System.Convert.FromBase64String(value);
            }

            return null;
        }

        public ArrayList ReadKeys(string sectionName)
        {
            ArrayList returnValue = new ArrayList();
            Hashtable sectionHt = (Hashtable)m_sections[sectionName];
            if (sectionHt != null)
            {
                // Keys come out in Hashtable order, not in file order; a missing section yields an
                // empty list.
                foreach (DictionaryEntry de in sectionHt)
                {
                    returnValue.Add(de.Key);
                }
            }

            return returnValue;
        }

        public object ReadObject(string sectionName, string keyName)
        {
            object returnValue = null;
            byte[] temp = this.ReadBinary(sectionName, keyName);
            if (temp != null)
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    ms.Write(temp, 0, temp.Length);
                    ms.Position = 0;
                    // The binder limits which types can be rebuilt, so a stored object of any
                    // other type makes Deserialize throw instead of returning it.
                    returnValue = (new BinaryFormatter { Binder = new ValueBinder() }.Deserialize(ms));
                }
              
            }
            return returnValue;
        }

        /// <summary>
        /// ReadObject 只还原基本类型的值
        /// </summary>
        private class ValueBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing true makes GetType throw when the named type cannot be resolved.
                Type type = Type.GetType(typeName + ", " + assemblyName, true);
                // Only primitives, string, DateTime and decimal are accepted; any other type
                // throws SerializationException carrying the type name.
                if (type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal))
                {
                    return type;
                }
                throw new SerializationException(typeName);
            }
        }

        public ArrayList ReadSections()
        {
            ArrayList returnValue = new ArrayList();
            foreach (DictionaryEntry de in m_sections)
            {
                returnValue.Add(de.Key);
            }

            return returnValue;
        }

        public bool SectionExists(string sectionName)
        {
            return m_sections.ContainsKey(sectionName);
        }

        private void SetStrings(StreamReader sr)
        {
            string aLine;
            // sectionHt stays null until the first header is seen, so key lines before any header
            // are skipped by the check further down.
            Hashtable sectionHt = null;

            while ((aLine = sr.ReadLine()) != null)
            {
                aLine = aLine.Trim();
                // Lines are trimmed first, so blank lines and lines whose first non-space
                // character is ';' are ignored as comments.
                if (aLine != "" && aLine.Substring(0, 1) != ";")
                {
                    if ((aLine.Substring(0, 1) == "[") && (aLine.Substring(aLine.Length - 1, 1) == "]"))
                    {
                        // Stripping the brackets and trimming turns "[ Main ]" into "Main".
                        aLine = aLine.Substring(1, aLine.Length - 2);
                        sectionHt = this.AddSection(aLine.Trim());
                    }
                    else
                    {
                        int equalSign = aLine.IndexOf('=');
                        // A line with no '=' is silently skipped. Because the line is already
                        // trimmed, it cannot start with whitespace before '='.
                        if (equalSign > 0)
                        {
                            if (sectionHt != null)
                            {
                                string keyName;
                                string keyValue;

                                keyName = aLine.Substring(0, equalSign).Trim();

                                if (keyName.Length == 0)
                                {
                                    throw new Exception("IniFile Syntax Error!");
                                }

                                if (keyName.Length < (aLine.Length - 1))
                                {
                                    // For "Port = 9010", equalSign is 5, so Substring(6, 5) gives
                                    // " 9010" and trimming yields "9010" under the key "Port".
                                    keyValue = aLine.Substring(equalSign + 1, aLine.Length - equalSign - 1).Trim();
                                }
                                else
                                {
                                    keyValue = "";
                                }

                                // A key repeated within a section keeps its last value.
                                sectionHt[keyName] = keyValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save the ini-file content to the current ini-file.
        /// </summary>
        public void UpdateFile()
        {
            // The file is rebuilt entirely from the tables, so comment lines and the original
            // order of sections and keys are not preserved.
            if (File.Exists(this.m_fileName))
            {
                File.Delete(this.m_fileName);
            }

            using (StreamWriter sw = new StreamWriter(this.m_fileName))
            {
                foreach (DictionaryEntry sectionEntry in this.m_sections)
                {
                    // Each section is written as a header, then its "key=value" lines, then a
                    // blank line, which is the layout SetStrings reads back.
                    sw.WriteLine("[" + sectionEntry.Key + "]");

                    Hashtable sectionHt = (Hashtable)this.m_sections[sectionEntry.Key];

                    foreach (DictionaryEntry keyEntry in sectionHt)
                    {
                        sw.WriteLine(keyEntry.Key + "=" + keyEntry.Value);
                    }

                    sw.WriteLine("");
                }

                sw.Close();
            }
        }

        public void Write(string sectionName, string keyName, bool boolValue)
        {
            // Convert.ToString(bool) produces "True" or "False", which Read(bool) parses back.
            this.Write(sectionName, keyName, Convert.ToString(boolValue));
        }

        public void Write(string sectionName, string keyName, DateTime dateTimeValue)
        {
            this.Write(sectionName, keyName, Convert.ToString(dateTimeValue));
        }

        public void Write(string sectionName, string keyName, double doubleValue)
        {
            this.Write(sectionName, keyName, Convert.ToString(doubleValue));
        }

        public void Write(string sectionName, string keyName, int integerValue)
        {
            this.Write(sectionName, keyName, Convert.ToString(integerValue));
        }

        public void Write(string sectionName, string keyName, long longValue)
        {
            this.Write(sectionName, keyName, Convert.ToString(longValue));
        }

        public void Write(string sectionName, string keyName, float floatValue)
        {
            this.Write(sectionName, keyName, Convert.ToString(floatValue));
        }

        public void Write(string sectionName, string keyName, string stringValue)
        {
            // A section that does not exist yet is created on the first write to it.
            Hashtable sectionHt = (Hashtable)m_sections[sectionName];

            if (sectionHt == null)
            {
                sectionHt = this.AddSection(sectionName);
            }
            
            sectionHt[keyName] = stringValue;
        }

        public void WriteBinary(string sectionName, string keyName, Stream stream)
        {
            if (stream != null)
            {
                // The stream must be seekable so it can be rewound and its Length known, and
                // readable so its bytes can be copied.
                if (!stream.CanSeek || !stream.CanRead)
                {
                    throw new ArgumentException("The Stream argument type is not correct!");
                }

                // Rewinding encodes the whole stream regardless of its current position;
                // WriteObject relies on this, because Serialize leaves the position at the end.
                stream.Position = 0;

                byte[] byteValue = new byte[stream.Length];

                stream.Read(byteValue, 0, (int)stream.Length);

                string value = System.Convert.ToBase64String(byteValue);

                this.Write(sectionName, keyName, value);
            }
        }

        public void WriteBinary(string sectionName, string keyName, byte[] bytes)
        {
            // A null array makes ToBase64String throw ArgumentNullException.
            string value = System.Convert.ToBase64String(bytes);

            this.Write(sectionName, keyName, value);
        }

        public void WriteObject(string sectionName, string keyName, object obj)
        {
            // A null object writes nothing, so any value already stored under the key is kept.
            if (obj != null)
            {
               
                using (MemoryStream ms = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(ms, obj);
                    this.WriteBinary(sectionName, keyName, ms);
                }
            }
        }

        //----------------------------------------------------------------------
        //----------------------Properties
        //----------------------------------------------------------------------
        public string FileName
        {
            get { return m_fileName; }
        }

        //----------------------------------------------------------------------
        //----------------------Fields
        //----------------------------------------------------------------------
        private string m_fileName;
        /// <summary>
        /// Maps each section name to its own key-to-value Hashtable; both levels use the
        /// case-insensitive comparer.
        /// </summary>
        private Hashtable m_sections;
    }
}
