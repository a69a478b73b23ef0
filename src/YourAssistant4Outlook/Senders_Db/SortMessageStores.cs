/*
 * A list of SortMessageStore objects stored below a caller-supplied key, in a "MessageStores"
 * subkey with one subkey per store id whose values are the store's folders.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace YourAssistant4Outlook.Senders_Db
{
    public class SortMessageStores : List<SortMessageStore>
    {
        /// <summary>
        /// Store subkeys are created or reopened and their folder values written over; stores with
        /// no folders get an empty subkey.
        /// </summary>
        public void Save(ref RegistryKey parentKey)
        {
            // save stores
            RegistryKey rk = parentKey.CreateSubKey("MessageStores");
            foreach (SortMessageStore mStore in this)
            {
                RegistryKey rk2 = rk.CreateSubKey(mStore.Id.ToString());
                if (rk2 != null)
                {
                    // save folders
                    if (mStore.Folders.Count > 0)
                        mStore.Folders.Save( ref rk2);
                    rk2.Close();
                }
            }
            rk.Close();
        }

        /// <summary>
        /// Each subkey name must parse as a UInt32 store id; other names throw FormatException. A
        /// missing MessageStores key leaves the list unchanged and returns true.
        /// </summary>
        public bool Load(ref RegistryKey parentKey)
        {
            bool bRet = true;
            RegistryKey rk = parentKey.OpenSubKey("MessageStores");
            if (rk != null)
            {
                // get stores
                string[] subKeys = rk.GetSubKeyNames();
                foreach (string subKey in subKeys)
                {
                    SortMessageStore mStore = new SortMessageStore(Convert.ToUInt32(subKey));

                    if (mStore.Load( ref rk))
                        this.Add(mStore);
                }
                rk.Close();
            }
            else
                bRet = true;

            return (bRet);
        }
    }
}
