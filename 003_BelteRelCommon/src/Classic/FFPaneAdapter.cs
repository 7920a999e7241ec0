/*
 * Wraps a late-bound pane object, fetched once by name from the application adapter, and exposes
 * its caption, name, identifiers, tab selection, display and record set through typed members.
 * Each call is resolved at run time through dynamic dispatch. The list, tab and show members catch
 * failures and fall back to defaults instead of throwing.
 */
using System;
using System.Collections.Generic;
using BelteRel.Common;

namespace BelteRel.Common.Classic
{
    public class FFPaneAdapter
    {
        /// <summary>
        /// Passed unchanged to the pane's list call as the selection criterion.
        /// </summary>
        public enum LisMainCriteria
        {
            ALL = 0,
            ONLYMARKT = 1,
        }

        private dynamic _olePane;
        private FFApplicationAdapter _ffApp;
        private string _name;

        internal FFPaneAdapter(FFApplicationAdapter ffApp, string name)
        {
            this._ffApp = ffApp;
            this._name = name;
            // Resolved once here, so every later member works on the pane named at construction.
            this._olePane = ffApp.OleApplication.Panes(name);
        }

        public string Caption
        {
            get { return this._olePane.Caption; }
        }

        public Guid DSN
        {
            get
            {
                string data = this._olePane.DSN();
                // A null or empty string yields Guid.Empty; any other text must parse as a Guid or
                // the constructor throws.
                return (data ?? string.Empty) == string.Empty ? Guid.Empty : new Guid(data);
            }
        }

        public string Name
        {
            get { return this._olePane.Name; }
        }

        public List<Guid> GetLisMainDsnList(LisMainCriteria lisMainCriteria)
        {
            List<Guid> guidList = new List<Guid>();
            try
            {
                // Expects identifiers joined by '|', so "a|b" is split into two entries, each
                // parsed as a Guid.
                string data = this._olePane.GetLisMainDsnPipeList(lisMainCriteria);
                if (!string.IsNullOrEmpty(data))
                {
                    string[] guids = data.Split(new char[] { '|' });
                    foreach (string guid in guids)
                    {
                        var id = new Guid(guid);
                        guidList.Add(id);
                    }
                }
            }
            catch (Exception ex)
            {
                /* just return empty new generic list of Guids */
            }
            // If parsing fails partway, the Guids added before the failure are still returned.
            return guidList;
        }

        public int TabSelectedItem
        {
            get
            {
                try
                {
                    return this._olePane.TabSelectedItem;
                }
                catch (Exception ex)
                {
                    // -1 marks that the pane could not report its tab.
                    return -1;
                }
            }
            set
            {
                try
                {
                    this._olePane.TabSelectedItem = value;
                }
                catch (Exception ex)
                {
                }
            }
        }

        public void Show()
        {
            try
            {
                this._olePane.Show();
            }
            catch (Exception ex)
            {
            }
        }

        public FFRecordSetAdapter RS
        {
            // Each read builds a new wrapper around the pane's current rs member.
            get { return new FFRecordSetAdapter(this._olePane.rs); }
        }
    }
}
