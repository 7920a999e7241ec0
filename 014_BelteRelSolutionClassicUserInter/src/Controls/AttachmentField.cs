/*
 * Collects the attachments linked to a set of AKT records into three in-memory lists: the AKT rows
 * themselves, the blob file infos for each AKT row, and the Archiv rows for each AKT row. Callers
 * set AktDsnList plus the Show and filter properties, then call LoadFileList, which empties and
 * refills the lists. Derived controls read the results through Blobs, Akts and Archives. These
 * getters hand out the same list instances that LoadFileList clears, so a reference a caller holds
 * sees each reload rather than a snapshot.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.UserInterface.Controls
{
    public partial class AttachmentField : UserControl
    {
        private List<BlobObject> _blobs;
        private List<AktObject> _akts;
        private List<ArchivObject> _archives;
        /// <summary>
        /// An empty string means nothing is loaded: LoadFileList then only clears the lists.
        /// </summary>
        private string _aktDsnList = string.Empty;
        private bool _showAkt = true;
        private bool _showBlob = true;
        private bool _showArchiv = true;
        /// <summary>
        /// An empty value means AKT rows are not filtered by ART_DSN; the check in LoadFileList
        /// shows how a non-empty value is matched.
        /// </summary>
        private string _aktArtFilter = string.Empty;

        public AttachmentField()
        {
            InitializeComponent();
            _blobs = new List<BlobObject>();
            _akts = new List<AktObject>();
            _archives = new List<ArchivObject>();
        }

        public string AktDsnList
        {
            set { _aktDsnList = value; }
            get { return _aktDsnList; }
        }

        public bool ShowAkt
        {
            set { _showAkt = value; }
            get { return _showAkt; }
        }

        public bool ShowBlob
        {
            set { _showBlob = value; }
            get { return _showBlob; }
        }

        public bool ShowArchiv
        {
            set { _showArchiv = value; }
            get { return _showArchiv; }
        }

        public string AktArtFilter
        {
            set { _aktArtFilter = value; }
            get { return _aktArtFilter; }
        }

        public List<BlobObject> Blobs
        {
            get { return _blobs; }
        }

        public List<AktObject> Akts
        {
            get { return _akts; }
        }

        public List<ArchivObject> Archives
        {
            get { return _archives; }
        }

        /// <summary>
        /// Clears all three lists first, so a call with an empty AktDsnList leaves them empty. The
        /// Show flags are read for each AKT row. A row's blobs and archives are gathered even when
        /// ShowAkt or the filter skips the row itself.
        /// </summary>
        public void LoadFileList()
        {
            string dsnList = _aktDsnList;
            _blobs.Clear();
            _akts.Clear();
            _archives.Clear();

            if (dsnList != string.Empty)
            {
                // The list is placed verbatim inside IN (...), so it must already be a
                // comma-separated list of values written as SQL literals.
                string sep = "Select * from AKT where DSN in (" + dsnList + ")";

                ADODB.Recordset rec = Core.oDevBase.FF_GetRecordset(sep);
                while (!rec.EOF)
                {
                    // With no braces, the filter check belongs to this ShowAkt test. Matching is a
                    // substring test on the filter text: with a filter of 3,7 an ART_DSN of 3
                    // matches, and so does 7. An empty filter accepts every row.
                    if (ShowAkt)
                        //Filter
                        if ((AktArtFilter.Contains(rec.Fields["ART_DSN"].Value.ToString()) ||
                             (AktArtFilter.ToString() == string.Empty)))
                        {
                            //FileList
                            AktObject iAkt = new AktObject(rec.Fields["DSN"].Value.ToString(),
                                                           rec.Fields["Subject"].Value.ToString(),
                                                   System.DateTime.Parse(rec.Fields["Datum"].Value.ToString()));
                            _akts.Add(iAkt);
                        }
                    if (ShowBlob)
                    {
                        ADODB.Recordset recBlobs = Core.oFFBlob.GetBlobInfos(rec.Fields["DSN"].Value.ToString());
                        if (!recBlobs.EOF)
                        {
                            while (!recBlobs.EOF)
                            {
                                // The date comes from the parent AKT row's Datum, not from the
                                // blob record. lngSize and lngTyp must parse as Int64, or the load
                                // throws a FormatException.
                                BlobObject iBlob = new BlobObject(recBlobs.Fields["DSN"].Value.ToString(),
                                                                  recBlobs.Fields["strSourceFilename"].Value.ToString(
                                                                      ),
                                                                  recBlobs.Fields["uidLINK_DSN"].Value.ToString(),
                                                                  recBlobs.Fields["strLinkTable"].Value.ToString(),
                                                                  System.Int64.Parse(
                                                                      recBlobs.Fields["lngSize"].Value.ToString()),
                                                                  System.Int64.Parse(
                                                                      recBlobs.Fields["lngTyp"].Value.ToString()),
                                                System.DateTime.Parse(rec.Fields["Datum"].Value.ToString()));

                                _blobs.Add(iBlob);
                                recBlobs.MoveNext();
                            }
                        }
                    }
                    // Single quotes in the AKT DSN are doubled so the value stays one SQL string
                    // literal. Archive entries also take their date from the parent AKT row.
                    if (ShowArchiv)
                    {
                        //Suche Archivinhalte
                        ADODB.Recordset recArchiv = Core.oDevBase.FF_GetRecordset(
                            "Select * from Archiv where AKT_DSN = '" + rec.Fields["DSN"].Value.ToString().Replace("'", "''") + "'");
                        if (!recArchiv.EOF)
                        {
                            while (!recArchiv.EOF)
                            {
                                ArchivObject iArchiv = new ArchivObject(recArchiv.Fields["DSN"].Value.ToString(),
                                                                        recArchiv.Fields["AKT_DSN"].Value.ToString(),
                                                System.DateTime.Parse(rec.Fields["Datum"].Value.ToString()));
                                _archives.Add(iArchiv);
                                recArchiv.MoveNext();
                            }
                        }

                    }

                    // Advances the outer cursor only after all three collections for this row are
                    // done, because the inner steps read the current row's DSN and Datum.
                    rec.MoveNext();
                }
            }
        }
    }
}
