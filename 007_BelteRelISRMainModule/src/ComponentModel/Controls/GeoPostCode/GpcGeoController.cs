using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;

using BelteRel.ISR.MainModule.DataSet;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;


namespace BelteRel.ISR.MainModule.ComponentModel.Controls.GeoPostCode {
	/// <summary>
	/// Builds the geo tree from the configured field type options, runs text filtering on a worker
	/// thread and tracks checked nodes; _inWork guards against overlapping work and the public
	/// methods throw while it is set.
	/// </summary>
	internal class GpcGeoController {

        #region Private

        /// <summary>
        /// Identifies the field type whose child options become the geo nodes; read from the root
        /// settings in Initialize.
        /// </summary>
        private Guid _geoFieldTypeDsn; //list DSN

        //sync / locking
        private bool _inWork = false; 
        private object _controllerLock = new object();

        /// <summary>
        /// Worker results are posted through this context so the TreeList is only touched on the UI
        /// thread.
        /// </summary>
        private SynchronizationContext _uiSyncContext;

        //owner objects
        private ISRRootNode _root;
        private TreeList _treeList;

        //controller objects
        private string _filter = "";
        private GpcGeoList _geoList;
        private List<GpcGeoNode> _filteredList = new List<GpcGeoNode>();

        //static helpers
        private static bool stringContains(string stringToCheck, string containsValue) {
            // Case-insensitive match; a null caption only matches a null filter, and a null filter
            // against a non-null caption would make Contains throw.
            if (stringToCheck != null && containsValue != null)
                containsValue = containsValue.ToLower();

            if (stringToCheck != null)
                return stringToCheck.ToLower().Contains(containsValue);
            else
                return containsValue == null;

        }
        
        private static int CompareGeoNode(GpcGeoNode x, GpcGeoNode y) {

            // Null captions sort as empty strings, so they come first.
            return (x.Caption ?? "").CompareTo(y.Caption ?? "");
        }

        //event notification
        private void notifyInWorkStarted() {
            if (InWorkStarted != null)
                InWorkStarted(this, EventArgs.Empty);
        }

        private void notifyInWorkFinished() {
            if (InWorkFinished != null)
                InWorkFinished(this, EventArgs.Empty);
        }

        //key tools, add + behind all keys where they are not existing :
        private string correctKey(string key) {
            // Null or empty keys pass through unchanged; only non-empty keys get a trailing "+",
            // e.g. "!10" becomes "!10+" while "!10+" stays as is.
            if( string.IsNullOrEmpty(key) || key.Length < 1)
                return key;

            if (key.Substring(key.Length - 1) != "+")
                return key += "+";

            return key;
        }

        //key tools, extracts the parent for the given key and returns it -> "!34+!90+!10+23+" -> !34+!90+!10+
        private string extractParentKey(string key) {
            // Returns an empty string for single-segment keys, which Initialize treats as the mark
            // of a root-level node.
            StringBuilder parentKey = new StringBuilder();

            //correct key to have a + at the end :
            string cKey = correctKey(key);

            //convert key to array to seperate "!34+!90+!10+23+" to ["!34","!90", "!10", "23"] :
            string[] ka = convertToKeyArray(cKey);

            //each array with more than 1 entry has a parent in the array
            if (ka.Length > 1) {
                //exctract the parent from the array, remove last item 23 from array ["!34","!90", "!10", "23"] -> ["!34","!90", "!10"] :
                string[] pka = extractParentKeyArray(ka);
                
                //and convert back the key array with parent elements to a standard key with + at the end and + inbetween all elements :
                string pk = convertToKey(pka);

                //and return it (done here!) :
                return pk;
            }

            //no parent exists (only one entry like 23+), returns empty string
            return parentKey.ToString();

        }

        //key tools, converts keyArrays to key :
        private string convertToKey(string[] keyArray) {
            StringBuilder key = new StringBuilder();

            //loop through the array and add every element to the key (after correction)
            foreach (string s in keyArray) {
                key.Append(correctKey(s));
            }

            //return the complete key to the caller :
            return key.ToString();

        }

        //key tools converts key to an key array :
        private string[] convertToKeyArray(string key) {

            //array to hold all elements of a key
            List<string> keyArray = new List<string>();

            //split key from for example !10+!06+ to !10 - !06 and add them to the array :
            foreach (string s in key.Split('+')) {
                // Empty segments from the trailing or doubled "+" are dropped, so "!10++!06+"
                // gives ["!10","!06"].
                if (s != string.Empty)
                    keyArray.Add(s);
            }

            //return keyArray to caller :
            return keyArray.ToArray();
        }

        //key tools extracting a parentkey from a given key array -> ["!34","!90", "!10", "23"] -> ["!34","!90", "!10"] :
        private string[] extractParentKeyArray(string[] keys) {

            //holds the parent keys from the given key array
            List<string> parentKeys = new List<string>();

            //compare without the last element of the given array, otherwise it will add itself as a parent :
            for (int i = 0; i < keys.Length - 1; i++) {
                //check if a empty element exists, break processing if there is one .. ["!34","!90", "!10", ""] -> ["!34","!90", "!10"]
                if (string.IsNullOrEmpty(keys[i]))
                    break;

                //and add the array items to the new parent array that will be returned to the caller
                parentKeys.Add(keys[i]);

            }

            // Stops at the first empty element, so later segments after a gap are never part of
            // the parent.
            return parentKeys.ToArray();
        }

        //expands all parents of the given tree list node
        private void expandParents(TreeListNode tlNode) {

            // Walks upward so every ancestor of a checked or hit node is expanded, not just the
            // direct parent.
            TreeListNode parentNode = tlNode.ParentNode;
            while (parentNode != null) {
                parentNode.Expanded = true;
                parentNode = parentNode.ParentNode;
            }
        }

        // recurisve, carefull!! :
        private void checkChildsToCollapseOrExpand(TreeListNode tlNode) {

            //begin at the first node - if there is even one
            TreeListNode subNode = null;
            GpcGeoNode geoNode = null;

            if (tlNode.HasChildren) {
                subNode = tlNode.FirstNode;
            }

            // Recurses depth-first over all descendants; depth is bounded by the key nesting, one
            // level per "+" segment.
            while (subNode != null) {

                //cast to geoNode because of virtual list
                geoNode = (GpcGeoNode)_treeList.GetDataRecordByNode(subNode);
                
                //if node is checked of was hit expend its parent(s)
                if (geoNode.Checked || geoNode.FilterHit) {
                    // Expansion happens after CollapseAll in syncThreadResults, so only these
                    // paths end up open.
                    expandParents(subNode);
                }

                //check subNodes of current node
                checkChildsToCollapseOrExpand(subNode);

                //go to next TreeList Node :
                subNode = subNode.NextNode;
            
            }


        }

        
        
        //filtering, executed in the worker thread :
        private void executeSetFilterThread(object filter) {

            //reset hittest flags in geolist
            _geoList.ResetFilterHitStates();

            //clear filtered list :
            _filteredList = new List<GpcGeoNode>();

            //always add the root node at first position :
            _filteredList.Add(_geoList.GeoRoot);

            // The filter arrives as object via ParameterizedThreadStart; null and empty both mean
            // "show checked nodes only".
            string strFilter = null;
            if( filter != null )
                strFilter = filter.ToString();


            // One array per matching node holding it plus its parents and children; arrays
            // overlap, so duplicates are removed below.
            GpcGeoNode[][] results;

            //is the filter empty ?
            if (string.IsNullOrEmpty(strFilter)) {

                //results from all checked tags with their parents :
                results = (from s in _geoList.AsParallel<GpcGeoNode>()
                            where s.Checked == true
                            //return list of node with all parents
                            select s.GetWithParentsAndChilds()).ToArray();

            } else {

                //searching done here :
                results =

                 (from s in _geoList.AsParallel<GpcGeoNode>()
                  where stringContains(s.Caption, strFilter) || s.Checked
                  //return list of node with all parents and childs
                  select s.GetWithParentsAndChilds(strFilter)).ToArray();

            }

            // Contains on a List makes the merge quadratic in the result size; the root added
            // first is never duplicated.
            foreach (GpcGeoNode[] ga in results) {

                foreach (GpcGeoNode node in ga) {

                    //do not add twice!
                    
                    if (!_filteredList.Contains(node))
                        _filteredList.Add(node);

                    //if the node was hit and the node is not checked, flag it as a special filterhit node, 
                    // this will be shown bold in the ui :
                    if (node.Checked == false && filter != null && stringContains(node.Caption, strFilter))
                        node.FilterHit = true;

                }

                //sort filtredList by captions
                _filteredList.Sort(CompareGeoNode);
            
            }

            //results are pushed back into the ui-thread via syncContext :
            _uiSyncContext.Post(syncThreadResults, _filteredList);

        }

        //called by executeSetFilterThread, pushed in GUI-Thread by syncronisationContext
        private void syncThreadResults(object state) {

            //reset TreeList :
            _treeList.DataSource = null;

            //show filtered nodes :
            _treeList.DataSource = _filteredList;

            //first collapse all nodes :
            _treeList.CollapseAll();

            //check and expand nodes with childs found in filter or checked :
            TreeListNode tlNode;
            // Only top-level nodes are iterated here; checkChildsToCollapseOrExpand handles all
            // deeper levels.
            for (tlNode = _treeList.Nodes.FirstNode; tlNode != null; tlNode = tlNode.NextNode) {
                checkChildsToCollapseOrExpand(tlNode);
            }

            //update display :
            _treeList.EndUpdate();

            //we are done now for the working thread ! now we can set the bool  _inwork to false locked to avoid crashes
            lock (_controllerLock) {
                // Cleared only after the tree is rebound on the UI thread, so the public methods
                // keep throwing until results are shown.
                _inWork = false;
            }

            //tell them we are done .. :
            notifyInWorkFinished();

        }

        /// <summary>
        /// Matches by NodeID; returns null when no node carries that option, and nodes without a
        /// FieldTypeOption are skipped.
        /// </summary>
        private GpcGeoNode findByFieldTypeOption(DSFieldTypeOption fieldTypeOption) {

            GpcGeoNode checkedNode = null;

            //lets find the corresponding child control
            foreach (GpcGeoNode child in _geoList) {
                if (child.FieldTypeOption != null && child.FieldTypeOption.NodeID == fieldTypeOption.NodeID) {
                    checkedNode = child;
                    break;
                }
            }

            return checkedNode;
        }


        #endregion


        #region Public Methods
        //populate the GpcGeoList 
        public void Initialize(TreeList treeList, ISRRootNode rootNode, SynchronizationContext uiSyncContext) {
            if (treeList == null)
                throw new ArgumentNullException("treeList");
            
            if (rootNode == null)
                throw new ArgumentNullException("rootNode");
            
            if (uiSyncContext == null)
                throw new ArgumentNullException("uiSyncContext");

            // All three arguments are checked before any field is set, so a failed call leaves the
            // controller unchanged.
            _geoFieldTypeDsn = rootNode.Settings.GeoFieldTypeDSN;
            _uiSyncContext = uiSyncContext;

            _root = rootNode;
            _treeList = treeList;

            //create new geoList 
            _geoList = new GpcGeoList(_root.TranslateString("Geolagen"));

            //Ensure:
            //overgiven keys may contain some some brakes like missing + at the end etc
            //the extracted parent key may not be the _real_ parent :
            //date in fieldtype is -> myParent+myParent+myParent+myKey -> key wouldnt be found in dict bc, keys are
            //saved as myParent+myParent+myParent+ (cause of the correctKey method) and the real parent just like the latter key
            
            DSFieldType GeoFieldType = _root.DataSet.FieldTypes.GetDataNode(_geoFieldTypeDsn);

            // Options are processed in stored order; a child listed before its parent finds no
            // parent id and is skipped, so parents must come first.
            foreach (DSSubDataNode sDn in GeoFieldType.Childs() ) {

                DSFieldTypeOption fieldTypeOption = (DSFieldTypeOption)sDn;
                // Keys are normalized to end with "+", e.g. "!34+!90+23" becomes "!34+!90+23+"
                // with parent "!34+!90+".
                string key = correctKey(fieldTypeOption.Value);
                string parentKey = extractParentKey(key);

                //Ensure:
                //for later referencing the found node which is the parent in the geoList for this item,
                // lets try to find it, if not just add "EmptyGuid";
                Guid parentId = Guid.Empty;

                // The parent must already be in the dictionary, meaning it was added earlier in
                // this loop.
                if (string.IsNullOrEmpty( parentKey) == false && _geoList.GeoNodesDict.ContainsKey(parentKey)) {

                    //the parent key always ends with a + here, so it matches the corrected keys in the dictionary :
                    parentId = _geoList.GeoNodesDict[parentKey];

                }

                //if we initially found a parentKey in the fieldTypeValue and didnt find a proper parent id, we will skip
                //the node entirely :
                bool skipNode = false;
                // A node whose parent key names an unknown node is dropped rather than shown at
                // the top level.
                if (parentKey != string.Empty && parentId == Guid.Empty) {
                    skipNode = true;
                }

                //if the key was already added to the dictionary, skip the node to not override entries in the dictionary :
                if( !skipNode && _geoList.GeoNodesDict.ContainsKey(key)) {
                    // A duplicate key would make the GpcGeoNode constructor throw on
                    // GeoNodesDict.Add, so later duplicates are ignored.
                    skipNode = true;
                }

                if (skipNode == false) { 
                   
                    //two possible outcomes can happen by now :
                    //1. the geoNode has a parent (because we found one :
                    if (parentKey != string.Empty) {


                        // The constructor adds itself to _geoList and GeoNodesDict, so the local
                        // variable is not needed further.
                        GpcGeoNode geoChildNode = new GpcGeoNode(_geoList,
                                                                    fieldTypeOption.NodeID,
                                                               key,
                                                                    fieldTypeOption.Description,
                                                                    parentId,
                                                                    parentKey
                                                                );
                        geoChildNode.FieldTypeOption = fieldTypeOption;

                    }

                    //2. the geoNode is a root node, no parents where found, we will add it without them :
                    if (parentKey == string.Empty) {

                        GpcGeoNode geoRootNode = new GpcGeoNode(_geoList, 
                                                                fieldTypeOption.NodeID, 
                                                                key, 
                                                                fieldTypeOption.Description );

                        geoRootNode.FieldTypeOption = fieldTypeOption;

                    }




                }

            }

            //assign geoList to gui-tree list...
            _treeList.DataSource = _geoList;
            // The TreeList builds the hierarchy from Id and ParentId; top-level nodes carry
            // Guid.Empty as ParentId.
            _treeList.ParentFieldName = "ParentId";
            _treeList.KeyFieldName = "Id";

            //some cosmetic ... 
            _treeList.Nodes.FirstNode.Expanded = true;
            // Assumes the first node is the geo list root; an empty list would throw here.
            _treeList.Nodes.FirstNode.StateImageIndex = (int)GpcTreeListIconSet.Globe;

        }

        //reset combination to given geoList, show all
        public void ClearFilter() {

            // Unlike SetFilter this runs synchronously under the lock, and both events fire while
            // the lock is held.
            lock (_controllerLock) {
                //this should not happen :
                if (_inWork == true)
                    throw new Exception("fehler in ClearFilter da _inWork = true");

                //tell them we are starting :
                notifyInWorkStarted();

                //set class var to lock the access till we are finished
                _inWork = true;
                _treeList.DataSource = null;
                _treeList.DataSource = _geoList;
                _treeList.Nodes.FirstNode.Expanded = true;

                //were done, free!
                _inWork = false;

                //tell them we are done :
                notifyInWorkFinished();
            }
        }

        //apply a filter on the _geoList, this will set up a threaded search for the filter that will be applied to the 
        //_geoList, this will happen in a different thread so the gui will _not_ hang when search is executed.
        public void SetFilter(string filter) {

            //save filter
            _filter = filter;

            // Each call starts a new thread; a second call before syncThreadResults finishes
            // throws because _inWork is still set.
            Thread filterThread;

            //lock tested conditions like inWork to be sure noone else sets the inWork bool and breaks the search :
            lock (_controllerLock) {

                //check if we are already working ! cannot be, so throw here :
                if (_inWork == true)
                    throw new Exception("Fehler SetFilter da _inWork=true (ThreadFehler)");

                //set inWork to true :
                _inWork = true;

            }

            //notify clients that work has started !
            notifyInWorkStarted();

            //start worker thread :
            filterThread = new Thread(new ParameterizedThreadStart(executeSetFilterThread));
            // The raw filter is passed, not _filter, so the worker sees the value at call time.
            filterThread.Start(filter);

        }

        //apply checks from datasets to _geoList
        public void SetChecked(DSFieldTypeOption[] checkedNodes) {

            // Only adds checks; nodes already checked but absent from checkedNodes stay checked.
            lock (_controllerLock) {

                //we are testing for inWork == true because the checks on geoList should not break the search  in progress ! :
                if (_inWork == true)
                    throw new Exception("Fehler SetFilter da _inWork=true (ThreadFehler)");
                
                //start processing check marks ! 
                _inWork = true;

                //notify about changes 
                notifyInWorkStarted();

                foreach (DSFieldTypeOption fieldTypeOption in checkedNodes) {
                    
                    //lets find the corresponding child control
                    GpcGeoNode checkedNode = findByFieldTypeOption(fieldTypeOption);

                    // Options with no matching node are ignored.
                    if (checkedNode != null && checkedNode.Checked==false) {
                        checkedNode.Checked = true;
                    }
                }

                //ready with processing, tell env. we are through
                _inWork = false;

                //propagate changes::
                notifyInWorkFinished();

            }

        }

        //get all fieldTypeOptions for all checked nodes as fieldTypeArray
        public DSFieldTypeOption[] GetCheckedFieldTypeOptions() {

            // Throws while a filter is running so the checked set is read in a consistent state.
            DSFieldTypeOption[] results;

            lock (_controllerLock) {

                //may not happen 
                if (_inWork == true)
                    throw new Exception("fehler in GetSelectedFieldTypeOptions() da _inWork=true");

                //return list of checked fieldTypeOptions matching criteria 
                results = (from n in _geoList
                            where n.Checked == true
                            select n.FieldTypeOption).ToArray();
                            
            }//lock

            // Nodes whose FieldTypeOption is null, such as the root, add null entries if checked.
            return results;
        }

        #endregion

        //this event will be fired when work in progress has started
        public event EventHandler<EventArgs> InWorkStarted;

        //This event will be fired when the work in progress is finished and safe to get locked for read/write
        //by all observers
        public event EventHandler<EventArgs> InWorkFinished;


    }
}
