/*
 * Declares five enumerations with explicit int values starting at zero; none carries logic.
 */
using System.Collections.Generic;
using ADODB;

namespace BelteRel.Solution.Classic.Interop.InterfaceBelteRel.controls {
    /// <summary>
    /// Values rise by one from Despaired at 1 to Brilliant at 5, so numeric comparison follows that
    /// order; NotApplicable sits apart at 0.
    /// </summary>
    public enum Ability {
        NotApplicable = 0,
        Despaired = 1,
        Possibly = 2,
        Ok = 3,
        Well = 4,
        Brilliant = 5
    }

    public enum SelectionType {
        None = 0,
        SelectionEstate = 1,
        SelectionInquiry = 2,
        SelectionInquiryWithoutAd = 3,
        SelectionContactWithoutInq = 4,
        SelectionCompleteComparison = 5
    }

    public enum DocumentType {
        Nothing = 0,
        Langexposé = 1,
        Kurzexposé = 2,
        Insertion1 = 3,
        Insertion2 = 4,
        Insertion3 = 5,
        Insertion4 = 6
    }

    /// <summary>
    /// KaufMiete is its own value 2, not a bitwise combination of the other two.
    /// </summary>
    public enum InquiryTradeType {
        Kauf = 0,
        Miete = 1,
        KaufMiete = 2
    }

    public enum CurrentView {
        List = 0,
        Detail = 1,
        Mosaic = 2,
        Map = 3
    }
}
