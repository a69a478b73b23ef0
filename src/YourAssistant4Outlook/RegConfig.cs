/*
 * Reads and writes add-in settings under fixed paths below HKEY_CURRENT_USER. The Open helpers
 * build a path from a root and an optional child name, then create the key when opened for update
 * or only open it for reading, where a missing key yields null and false. The typed Get, Save and
 * Remove methods open their key through these helpers, catch every exception as a false result,
 * and close the key they opened. Analyzer values are named "pageId:property" and store bools as
 * DWord 1 or 0, while config values store bools as the strings "True" or "False".
 */
using Microsoft.Win32;
using System;
using System.Linq;

namespace YourAssistant4Outlook
{
    // This class is used for loading and saving the program settings
    public static class RegConfig
    {
        // get value from analyzer reg key
        public static bool GetAnalyzerProperty(string pageId, string property, ref bool value)
        {
            bool bRet = false;

            RegistryKey userKey = Registry.CurrentUser;
            if (OpenAnalyzerKey(ref userKey, false))
            {
                // For pageId "General" and property "Enabled" the value name is "General:Enabled".
                string propertyId = pageId + ":" + property;
                try
                {
                    RegistryValueKind valueKind = userKey.GetValueKind(propertyId);
                    if (valueKind == RegistryValueKind.DWord)
                    {
                        object _value = userKey.GetValue(propertyId);
                        // Only a stored 1 means true; 0 or any other number gives false.
                        value = ((_value.ToString() == "1") ? true : false);
                        bRet = true;
                    }
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                userKey.Close();
            }

            return bRet;
        }

        // get value from analyzer reg key
        public static bool GetAnalyzerProperty(string pageId, string property, ref uint value)
        {
            bool bRet = false;

            RegistryKey userKey = Registry.CurrentUser;
            if (OpenAnalyzerKey(ref userKey, false))
            {
                string propertyId = pageId + ":" + property;
                try
                {
                    RegistryValueKind valueKind = userKey.GetValueKind(propertyId);
                    if (valueKind == RegistryValueKind.DWord)
                    {
                        object _value = userKey.GetValue(propertyId);
                        // The DWord comes back signed and is taken bit for bit; a conversion failure
                        // is caught below and reported as false, leaving the ref argument unchanged.
                        value = unchecked((uint)Convert.ToInt32(_value.ToString()));
                        bRet = true;
                    }
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                userKey.Close();
            }

            return bRet;
        }

        // get value from analyzer reg key
        public static bool GetAnalyzerProperty(string pageId, string property, ref string value)
        {
            bool bRet = false;

            RegistryKey userKey = Registry.CurrentUser;
            if (OpenAnalyzerKey(ref userKey, false))
            {
                string propertyId = pageId + ":" + property;
                try
                {
                    RegistryValueKind valueKind = userKey.GetValueKind(propertyId);
                    if (valueKind == RegistryValueKind.String)
                    {
                        object _value = userKey.GetValue(propertyId);
                        value = _value.ToString();
                        bRet = true;
                    }
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                userKey.Close();
            }

            return bRet;
        }

        // save value to analyzer reg key
        public static bool SaveAnalyzerProperty(string pageId, string property, bool value)
        {
            bool bRet = false;

            RegistryKey userKey = Registry.CurrentUser;
            // Opened with CreateSubKey, so the Analyzer key path is created if it does not exist
            // yet.
            if (OpenAnalyzerKey(ref userKey, true))
            {
                string propertyId = pageId + ":" + property;
                try
                {
                    UInt32 _value = value == true ? (UInt32)1 : (UInt32)0;
                    userKey.SetValue(propertyId, _value, RegistryValueKind.DWord);
                    bRet = true;
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                userKey.Close();
            }

            return bRet;
        }

        // save value to analyzer reg key
        public static bool SaveAnalyzerProperty(string pageId, string property, uint value)
        {
            bool bRet = false;

            RegistryKey userKey = Registry.CurrentUser;
            if (OpenAnalyzerKey(ref userKey, true))
            {
                string propertyId = pageId + ":" + property;
                try
                {
                    userKey.SetValue(propertyId, value, RegistryValueKind.DWord);
                    bRet = true;
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                userKey.Close();
            }

            return bRet;
        }

        // save value to analyzer reg key
        public static bool SaveAnalyzerProperty(string pageId, string property, string value)
        {
            bool bRet = false;

            RegistryKey userKey = Registry.CurrentUser;
            if (OpenAnalyzerKey(ref userKey, true))
            {
                string propertyId = pageId + ":" + property;
                try
                {
                    userKey.SetValue(propertyId, value, RegistryValueKind.String);
                    bRet = true;
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                userKey.Close();
            }

            return bRet;
        }

        // open analyzer reg key
        static bool OpenAnalyzerKey(ref RegistryKey regKey, bool forUpdate)
        {
            bool bRet = true;
            string analyzerRegKeyPath = "Software\\YourAssistant add-in\\Outlook\\Properties\\Analyzer";

            try
            {
                // CreateSubKey opens the key writable and creates any missing part of the path;
                // OpenSubKey opens it read-only and returns null when it is absent.
                if (forUpdate)
                    regKey = regKey.CreateSubKey(analyzerRegKeyPath);
                else
                    regKey = regKey.OpenSubKey(analyzerRegKeyPath);
            }
            catch (Exception e)
            {
                regKey = null;
            }

            bRet = (regKey != null);
            return bRet;
        }

        // open specified config key
        public static bool OpenConfigKey(out RegistryKey regKey, string configId, bool forUpdate)
        {
            bool bRet = true;
            string configRegKeyPath = "Software\\YourAssistant add-in\\Outlook\\Properties\\Config";

            regKey = Registry.CurrentUser;

            if (configId != null)
                configRegKeyPath = configRegKeyPath + "\\" + configId;

            try
            {
                if (forUpdate)
                    regKey = regKey.CreateSubKey(configRegKeyPath);
                else
                    regKey = regKey.OpenSubKey(configRegKeyPath);
            }
            catch (Exception e)
            {
                regKey = null;
            }

            bRet = (regKey != null);
            return bRet;
        }

        // open the program  addin key
        public static bool OpenAddinKey(out RegistryKey regKey, string application, bool forUpdate)
        {
            bool bRet = true;
            string addinRegKeyPath = "Software\\YourAssistant add-in";

            regKey = Registry.CurrentUser;

            if (application != null)
                addinRegKeyPath = addinRegKeyPath + "\\" + application;

            try
            {
                if (forUpdate)
                    regKey = regKey.CreateSubKey(addinRegKeyPath);
                else
                    regKey = regKey.OpenSubKey(addinRegKeyPath);
            }
            catch (Exception e)
            {
                regKey = null;
            }

            bRet = (regKey != null);
            return bRet;
        }

        // open archiving manager key
        public static bool OpenArchivingManagerKey(out RegistryKey regKey, string group, bool forUpdate)
        {
            bool bRet = true;
            string archiverRegKeyPath = "Software\\YourAssistant add-in\\Outlook\\Properties\\ArchivingManager";

            regKey = Registry.CurrentUser;

            if (group != null)
                archiverRegKeyPath = archiverRegKeyPath + "\\" + group;

            try
            {
                if (forUpdate)
                    regKey = regKey.CreateSubKey(archiverRegKeyPath);
                else
                    regKey = regKey.OpenSubKey(archiverRegKeyPath);
            }
            catch (Exception e)
            {
                regKey = null;
            }

            bRet = (regKey != null);
            return bRet;
        }

        // open the sorter database key
        public static bool OpenDatabaseKey(out RegistryKey regKey, string entity, bool forUpdate)
        {
            bool bRet = true;
            string databaseRegKeyPath = "Software\\YourAssistant add-in\\Outlook\\Database";

            regKey = Registry.CurrentUser;

            if (entity != null)
                databaseRegKeyPath = databaseRegKeyPath + "\\" + entity;

            try
            {
                if (forUpdate)
                    regKey = regKey.CreateSubKey(databaseRegKeyPath);
                else
                    regKey = regKey.OpenSubKey(databaseRegKeyPath);
            }
            catch (Exception e)
            {
                regKey = null;
            }

            bRet = (regKey != null);
            return bRet;
        }

        // get value from config reg key
        public static bool GetConfigProperty(string configId, string property, ref uint value)
        {
            bool bRet = false;
            RegistryKey _regKey = null;

            if (OpenConfigKey(out _regKey, configId, false))
            {
                try
                {
                    RegistryValueKind valueKind = _regKey.GetValueKind(property);
                    if (valueKind == RegistryValueKind.DWord)
                    {
                        object _value = _regKey.GetValue(property);
                        // The registry hands back a DWord as a signed int, which is kept bit for
                        // bit: a stored -1 reads as 4294967295.
                        value = unchecked((uint)Convert.ToInt32(_value.ToString()));
                        bRet = true;
                    }
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                _regKey.Close();
            }
            return bRet;
        }

        // get value from config reg key
        public static bool GetConfigProperty(string configId, string property, ref string value)
        {
            bool bRet = false;

            RegistryKey _regKey = null;

            if (OpenConfigKey(out _regKey, configId, false))
            {
                try
                {
                    RegistryValueKind valueKind = _regKey.GetValueKind(property);
                    if (valueKind == RegistryValueKind.String)
                    {
                        object _value = _regKey.GetValue(property);
                        value = _value.ToString();
                        bRet = true;
                    }
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                _regKey.Close();
            }

            return bRet;
        }

        // get value from config reg key
        public static bool GetConfigProperty(string configId, string property, ref bool value)
        {
            bool bRet = false;
            RegistryKey _regKey = null;
            if (OpenConfigKey(out _regKey, configId, false))
            {
                try
                {
                    RegistryValueKind valueKind = _regKey.GetValueKind(property);
                    if (valueKind == RegistryValueKind.String)
                    {
                        object _value = _regKey.GetValue(property);
                        if (_value != null)
                        {
                            value = Convert.ToBoolean(_value.ToString());
                            bRet = true;
                        }
                        else
                            bRet = false;
                    }
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                _regKey.Close();
            }

            return bRet;
        }

        // save value to config reg key
        public static bool SaveConfigProperty(string configId, string property, uint value)
        {
            bool bRet = false;

            RegistryKey _regKey = null;
            if (OpenConfigKey(out _regKey, configId, true))
            {
                try
                {
                    _regKey.SetValue(property, value, RegistryValueKind.DWord);
                    bRet = true;
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                _regKey.Close();
            }

            return bRet;
        }

        // save value to config reg key
        public static bool SaveConfigProperty(string configId, string property, string value)
        {
            bool bRet = false;
            RegistryKey _regKey = null;
            if (OpenConfigKey(out _regKey, configId, true))
            {
                try
                {
                    _regKey.SetValue(property, value, RegistryValueKind.String);
                    bRet = true;
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                _regKey.Close();
            }

            return bRet;
        }

        // save value to config reg key
        public static bool SaveConfigProperty(string configId, string property, bool value)
        {
            bool bRet = false;
            RegistryKey _regKey = null;

            if (OpenConfigKey(out _regKey, configId, true))
            {
                try
                {
                    // Convert.ToString gives "True" or "False", the same form the bool getter and
                    // ArchivingJob read back.
                    _regKey.SetValue(property, Convert.ToString(value), RegistryValueKind.String);
                    bRet = true;
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                _regKey.Close();
            }
            return bRet;
        }

        // remove value from config reg key
        public static bool RemoveConfigProperty(string configId, string property)
        {
            bool bRet = false;
            RegistryKey _regKey = null;

            if (OpenConfigKey(out _regKey, configId, true))
            {
                try
                {
                    _regKey.DeleteValue(property);
                    bRet = true;
                }
                catch (Exception e)
                {
                    bRet = false;
                }
                _regKey.Close();
            }

            return bRet;
        }
    }
}
