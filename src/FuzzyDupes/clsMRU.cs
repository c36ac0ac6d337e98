/*
 * Keeps a most-recently-used file list inside the first menu of a command bar and persists it in
 * numbered program settings. The MRU commands sit as one block just before the last two entries of
 * that menu: the MRUSeparator and the final command. Every index is computed from the menu's count
 * minus two minus MRUCount, so MRUCount must always match the number of MRU commands in the menu.
 * The constructor loads the saved list. The public AddMRUItem puts a path at the top, renumbers
 * the mnemonics and saves.
 */
using System.Data;
using Janus.Windows.UI.CommandBars;
using VALSANO.Common;
using System;

namespace FuzzyDupes
{
    internal class clsMRU
    {
        private enum MRUOrder
        {
            Ascending = 1,
            Descending = 2
        }
        /// <summary>
        /// Upper bound on MRU entries. AddMRUItem drops the bottom entry once the count goes past
        /// it.
        /// </summary>
        private const int MaxMRU = 6;
        private UICommandBar pMenu;
        /// <summary>
        /// Number of MRU commands currently in the menu. Every block index below depends on it.
        /// </summary>
        private int MRUCount;

        #region " Constructors "
        public clsMRU(UICommandBar MenuBar)
        {
            pMenu = MenuBar;
            GetMRUFileList();
        }
        #endregion

        #region " MRU File Handling Functions "
        /// <summary>
        /// Reads MRU01, MRU02 and so on, key numbers padded by Strings.LeadingZero, and appends
        /// each path in stored order. The loop stops at the first empty value, so a gap in the
        /// numbering ends loading. Nothing is saved during the load, and the numbering is fixed
        /// once at the end.
        /// </summary>
        private void GetMRUFileList()
        {
            int i = 0;
            string strPath;

            do
            {
                i += 1;
                strPath = Program.GetMySetting("MRU" + Strings.LeadingZero(i.ToString(),2),"").ToString();
                if (strPath != "")
                {
                    AddMRUItem(strPath, false, MRUOrder.Ascending);
                }
            } while (!(strPath == ""));
            ReorderMnemomics();
        }

        public void SaveMRUFileList()
        {
            // Example: with 3 items in a 8-entry menu, StartIndex is 8 - 2 - 3 = 3. The items are
            // at 3 to 5, the separator at 6 and the last command at 7.
            int StartIndex = pMenu.Commands[0].Commands.Count - 2 - MRUCount;                                //Ending separator count too
            int j = 0;
            for (int i = StartIndex; i < (StartIndex + MRUCount); i++)
            {
                j += 1;
                // Each TagString holds the full path, while the visible text may be shortened.
                Program.SaveMySetting("MRU" + Strings.LeadingZero(j.ToString(),2),pMenu.Commands[0].Commands[i].TagString);
            }
        }
        #endregion

        #region " MRU List Management "

        /// <summary>
        /// Adds MRUSeparator before the final command when the first item appears, and removes it
        /// when the count is zero. AddMRUItem calls this after incrementing MRUCount and before
        /// inserting the new item, so the item then lands in front of the separator.
        /// </summary>
        private void ShowSeparator()
        {
            int index = 0;

            if (MRUCount > 0)
            {
                if (!pMenu.Commands[0].Commands.Contains("MRUSeparator"))
                {
                    UICommand cmd = new UICommand("MRUSeparator", "", Janus.Windows.UI.CommandBars.CommandType.Separator);
                    index = pMenu.Commands[0].Commands.Count - 1;
                    pMenu.Commands[0].Commands.Insert(index, cmd);
                }
            }
            else if (pMenu.Commands[0].Commands.Contains("MRUSeparator"))
            {
                pMenu.Commands[0].Commands.Remove(pMenu.Commands[0].Commands["MRUSeparator"]);
            }
        }

        private void ReorderMnemomics()
        {
            int StartIndex = pMenu.Commands[0].Commands.Count - 2 - MRUCount;                      //Starting separator index
            UICommand cmd;
            int j = 0;
            for (int i = StartIndex; i < (StartIndex + MRUCount); i++)
            {
                j += 1;
                cmd = pMenu.Commands[0].Commands[i];
                // Keeps the text after the first space and prefixes "&" plus the 1-based position.
                // Example: "&3 C:\a.txt" in first place becomes "&1 C:\a.txt".
                cmd.Text = "&" + j.ToString() + " " + Strings.StrMid(cmd.Text, Strings.InStr(cmd.Text, " ") + 1);
            }
        }

        public void AddMRUItem(string NewItem)
        {
            AddMRUItem(NewItem, true, MRUOrder.Descending);
        }

        /// <summary>
        /// Ascending appends at the bottom and is used while loading. Descending puts the item at
        /// the top and is used for newly opened files. bSaveList also controls renumbering, so the
        /// numbers written at insertion stand until ReorderMnemomics runs.
        /// </summary>
        private void AddMRUItem(string NewItem, bool bSaveList, MRUOrder Order)
        {
            UICommand mcmd;
            int Index;

            //First check if the item already exists in the list, and remove it so that there
            //won't be any duplicates.
            if (MRUCount > 0)
            {
                Index = CheckForDuplicateMRU(NewItem);
                if (Index > -1)
                {
                    // A single existing entry is already at the top, so there is nothing to move.
                    if (MRUCount == 1)
                    {
                        return;
                    }
                    else
                    {
                        mcmd = pMenu.Commands[0].Commands[Index];
                        pMenu.Commands[0].Commands.Remove(mcmd);
                        MRUCount -= 1;
                        // MRUCount is lowered first so that Count - 2 - MRUCount points at the
                        // first slot of the shrunken block. The duplicate therefore moves to the
                        // top whatever Order was asked for.
                        pMenu.Commands[0].Commands.Insert(pMenu.Commands[0].Commands.Count - 2 - MRUCount, mcmd);
                        MRUCount += 1;
                        ReorderMnemomics();
                        if (bSaveList)
                        {
                            SaveMRUFileList();
                        }
                        return;
                    }
                }
            }

            //Now add the new item as a command.
            MRUCount += 1;
            ShowSeparator();

            string strNewFileName = Strings.ShortenFileName(NewItem, 40);
            // The number written here is provisional. ReorderMnemomics rewrites every entry's
            // number.
            mcmd = new UICommand("MRU", "&" + (MRUCount + 1).SafeString() + " " + strNewFileName);
            mcmd.TagString = NewItem;

            if (Order == MRUOrder.Ascending)
            {
                // add as last item
                Index = pMenu.Commands[0].Commands.Count - 2;
            }
            else
            {
                // add as first item 
                Index = pMenu.Commands[0].Commands.Count - 2 - MRUCount + 1;
            }

            pMenu.Commands[0].Commands.Insert(Index, mcmd);

            //Remove the last item if there are more than 6 items in the list.
            if (MRUCount > MaxMRU)
            {
                // Count - 3 is the last MRU entry, just before the separator and the final
                // command.
                Index = pMenu.Commands[0].Commands.Count - 3;
                pMenu.Commands[0].Commands.RemoveAt(Index);
                MRUCount -= 1;
            }

            if (bSaveList)
            {
                ReorderMnemomics();
                SaveMRUFileList();
            }
        }

        /// <summary>
        /// Compares full paths without regard to case and returns a menu index, not an MRU
        /// position, or -1 when there is no match.
        /// </summary>
        private int CheckForDuplicateMRU(string NewItem)
        {
            NewItem = NewItem.ToUpper();
            int StartIndex = pMenu.Commands[0].Commands.Count - 2 - MRUCount;
            for (int i = StartIndex; i < (StartIndex + MRUCount); i++)
            {
                if (pMenu.Commands[0].Commands[i].TagString.ToUpper() == NewItem)
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion

    }
}
