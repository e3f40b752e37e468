using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace PortalGenerator
{
    /// <summary>
    /// One schedule task. Vorgaenger hold the Nr values of other items; SPAufgabeID is zero until
    /// assigned, since the constructor never sets it.
    /// </summary>
    internal class ProjektplanItem
    {
        private DateTime _startDate;
        private DateTime _dueDate;
        private int _nr;
        private string _activityName;
        private List<int> _predecessors;
        private bool _isMilestone;
        private int _spTaskID;

        public DateTime AnfangsTermin { get { return _startDate; } set { _startDate = value; } }
        public DateTime EndTermin { get { return _dueDate; } set { _dueDate = value; } }
        public int Nr { get { return _nr; } set { _nr = value; } }
        public string Vorgangsname { get { return _activityName; } set { _activityName = value; } }
        public bool Meilenstein { get { return _isMilestone; } set { _isMilestone = value; } }
        public List<int> Vorgaenger { get { return _predecessors; } set { _predecessors = value; } }
        public int SPAufgabeID { get { return _spTaskID; } set { _spTaskID = value; } }

        /// <summary>
        /// Vorgaenger starts as an empty list, so an item with no predecessors can be enumerated
        /// without a null check.
        /// </summary>
        public ProjektplanItem()
        {
            _predecessors = new List<int>();
        }
    }
}
