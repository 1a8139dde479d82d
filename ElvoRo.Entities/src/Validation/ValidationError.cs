/*
 * Carries one error message and the distinct member names it applies to. When ErrorList finds an
 * error with the same text, it merges the names into that existing error.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElvoRo.Validation
{
    public class ValidationError
    {
        /// <summary>
        /// The single blank name passed here is removed by the filter below, so MemberNames starts
        /// out empty.
        /// </summary>
        public ValidationError(string error)
            : this(error, new string[] { string.Empty }) { }

        public ValidationError(string error, params string[] memberNames)
        {
            Error = error;
            // Blank names are dropped first, then the rest are trimmed and deduplicated, so " Name
            // ", "Name" and "" produce one entry.
            if (memberNames == null)
                MemberNames = new List<string>();
            else
                MemberNames = memberNames.Where(n => string.IsNullOrWhiteSpace(n) == false).Select(n => n.Trim()).Distinct().ToList();
        }

        public string Error { get; }

        public List<string> MemberNames { get; }

        /// <summary>
        /// Unlike the constructor, this method neither trims nor skips blank names; it ignores only
        /// exact duplicates.
        /// </summary>
        public void AddMemberName(string memberName)
        {
            if (MemberNames.Contains(memberName) == false)
                MemberNames.Add(memberName);
        }

        public void AddMemberNames(IEnumerable<string> memberNames)
        {
            foreach (var memberName in memberNames)
                AddMemberName(memberName);
        }
    }
}
