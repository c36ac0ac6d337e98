/*
 * Wraps a VALSANO.Wab.Wab instance held in WAB to open a file, read it into a DataSet, delete
 * entries and cancel work. GetDataset opens, reads and closes in one call, and returns null when
 * opening fails, showing an error box if opening throws. OpenWab instead keeps the instance open
 * for DeleteItem, CloseWab and Cancel. Reader progress is relayed through ProgressChange.
 */
using System;
using System.Data;

namespace VALSANO.UniversalDB
{
    public class clsWabReader : ICancelable
    {
        public delegate void ProgressChangeEventHandler(int PercentDone);
        /// <summary>
        /// Private backing event: ProgressChange only adds and removes handlers on it, and
        /// WAB_ProgressChange raises it.
        /// </summary>
        private event ProgressChangeEventHandler ProgressChangeEvent;
        public event ProgressChangeEventHandler ProgressChange
        {
            add
            {
                ProgressChangeEvent += value;
            }
            remove
            {
                ProgressChangeEvent -= value;
            }
        }
        private VALSANO.Wab.Wab WAB;

        private Constants Constants;

        public clsWabReader()
        {
            Constants = new Constants();
        }

        public DataSet GetDataset(string Filename)
        {
            return GetDataset(Filename, 0);
        }

        public DataSet GetDataset(string Filename, int MaxRecords)
        {
            try
            {
                WAB = new VALSANO.Wab.Wab();

                if (WAB.OpenWab(Filename) == true)
                {
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {

                modGlobal.ErrMsgBox(ex.Message);
                return null;
            }

            WAB.ProgressChange += new VALSANO.Wab.Wab.ProgressChangeEventHandler(WAB_ProgressChange);
            modGlobal.CursorWait();
            DataSet ds;
            try
            {
                ds = WAB.GetDataSet(MaxRecords, Constants.C_STR_Herr, Constants.C_STR_Frau);
            }
            finally
            {
                try
                {
                    // Runs also when reading throws. Errors on close are ignored so the data
                    // already read is still returned. Clearing WAB afterwards makes CloseWab,
                    // DeleteItem and Cancel do nothing until OpenWab is called.
                    WAB.CloseWab();
                }
                catch
                {
                }
                finally
                {
                    WAB = null;
                }
                modGlobal.CursorDefault();
            }
            return ds;
        }

        /// <summary>
        /// Keeps the opened instance in WAB for later calls. Returns false when OpenWab reports
        /// failure, and also when opening throws, after showing the message.
        /// </summary>
        public bool OpenWab(string Filename)
        {
            try
            {
                WAB = new VALSANO.Wab.Wab();

                if (WAB.OpenWab(Filename) == true)
                {
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {

                modGlobal.ErrMsgBox(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing if nothing is open and swallows errors from closing. WAB is not cleared
        /// here, so later DeleteItem calls still reach the instance.
        /// </summary>
        public void CloseWab()
        {
            if (WAB == null)
            {
                return;
            }

            try
            {
                WAB.CloseWab();
            }
            catch 
            {
            }
        }


        /// <summary>
        /// Returns false without touching anything when no file is open; otherwise the result comes
        /// from Wab.DeleteEntry.
        /// </summary>
        public bool DeleteItem(int EntryID)
        {
            if (WAB == null)
            {
                return false;
            }
            return WAB.DeleteEntry(EntryID);
        }


        /// <summary>
        /// Forwards progress only if a handler is subscribed; otherwise the value is dropped.
        /// </summary>
        private void WAB_ProgressChange(int PercentDone)
        {
            if (ProgressChangeEvent != null)
            {
                ProgressChangeEvent(PercentDone);
            }
        }

        #region ICancelable Members

        /// <summary>
        /// Explicit implementation, reachable only through an ICancelable reference. Returns true
        /// even when there is nothing to cancel.
        /// </summary>
        bool ICancelable.Cancel()
        {
            if (WAB != null)
            {
                WAB.Cancel();
            }
            return true;
        }

        #endregion

    }
}
