/*
 * Represents one entry of a GpcGeoList. Each constructor adds the node to the list it is given,
 * and the two keyed constructors also record the node's key-to-id pair in the list's GeoNodesDict.
 * Filtering reaches a node's parents and children through GetWithParentsAndChilds, which passes
 * the work back to the owning list.
 */
using System;
using System.Linq;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls.GeoPostCode {
	internal class GpcGeoNode {

        private GpcGeoList _geoList;

        //rootNode constructor :
        public GpcGeoNode(GpcGeoList geoList, string rootCaption) {

            _geoList = geoList;
            geoList.Add(this);
            // Only the first node added to an empty list becomes the root with the given caption.
            // Any later node built this way keeps IsRoot false, with Id, Key and Caption left at
            // their defaults.
            if (_geoList.Count == 1) {
                IsRoot = true;
                Caption = rootCaption ;
            }
        }

        //standardNode constructor - no parents :
        public GpcGeoNode(GpcGeoList geoList, Guid id, string key, string caption) {

            ParentId = Guid.Empty;
            ParentKey = string.Empty;
            Id = id;
            Key = key;
            Caption = caption;
            _geoList = geoList;
            geoList.Add(this);
            // Dictionary.Add throws on a duplicate key, so callers must check GeoNodesDict for the
            // key before constructing a node with it.
            geoList.GeoNodesDict.Add(key, id);

        }

        //standardNode constructor - with parents :
        public GpcGeoNode(GpcGeoList geoList, Guid id, string key, string caption, Guid parentId, string parentKey) {
            
            Id = id;
            Key = key;
            Caption = caption;
            ParentId = parentId;
            ParentKey = parentKey;
            _geoList = geoList;
            geoList.Add(this);
            geoList.GeoNodesDict.Add(key, id);

        }

        //instance members :
        public Guid Id { get; private set; }
        public Guid ParentId { get; private set; }
        public string ParentKey { get; private set; }
        public string Key { get; private set; }
        public string Caption { get; private set; }

        public bool Checked { get; set; }
        public bool FilterHit {get;set;}
        public bool IsRoot { get; private set; }

        public DataSet.FieldTypes.DSFieldTypeOption FieldTypeOption { get; set; }

        //returns this node together with its parents and childs from the geo list.
        //will be called directly from thread of gpcGeoController.
        public GpcGeoNode[] GetWithParentsAndChilds( string extFilter = "") {

            return _geoList.GetParentsAndChilds(this, true, extFilter);

        }


    }
}
