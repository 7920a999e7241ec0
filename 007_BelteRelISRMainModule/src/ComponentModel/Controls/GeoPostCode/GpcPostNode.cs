/*
 * Holds one postcode and its place description, as filled by GpcPostController.
 */
namespace BelteRel.ISR.MainModule.ComponentModel.Controls.GeoPostCode {
    class GpcPostNode {
        public string PostCode { get; set; }
        public string Description { get; set; }
    }
}
