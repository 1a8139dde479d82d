using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvoRo.Validation
{
    /// <summary>
    /// Collects validation errors, merging entries with identical message text so each message
    /// appears once with the union of its member names.
    /// </summary>
    public class ErrorList
    {
        private readonly List<ValidationError> _errors;

        public ErrorList() => _errors = new List<ValidationError>();

        public ErrorList(ValidationError validationError)
            : this() => Add(validationError);

        public ErrorList(string error)
            : this() => Add(error);

        /// <summary>
        /// Returns a copy of all errors
        /// </summary>
        public List<ValidationError> Errors => new List<ValidationError>(_errors);
        
        /// <summary>
        /// IsOk and HasErrors are always opposite; an empty list is OK.
        /// </summary>
        public bool IsOk => _errors.Count == 0;

        public bool HasErrors => _errors.Any();

        #region Add

        /// <summary>
        /// Erstellt einen Fehler ohne MemberNames
        /// </summary>
        /// <param name="error">Die Fehlermeldung</param>
        public void Add(string error) => Add(new ValidationError(error));

        /// <summary>
        /// Fügt einen Fehler hinzu. Ist der Fehler schon vorhanden, werden nur die MemberNames ergänzt.
        /// </summary>
        public void Add(ValidationError validationError)
        {
            // Duplicates are detected by exact, case-sensitive message text only; member names
            // play no part in the match.
            var error = _errors.FirstOrDefault(e => e.Error == validationError.Error);
            if (error == null)
                _errors.Add(validationError);
            else
                error.AddMemberNames(validationError.MemberNames);
        }

        public void AddRange(IEnumerable<ValidationError> validationErrors)
        {
            foreach (var error in validationErrors)
                Add(error);
        }

        /// <summary>
        /// Goes through the copy returned by Errors, so adding a list to itself does not modify the
        /// collection being enumerated.
        /// </summary>
        public void Add(ErrorList errorList)
            => AddRange(errorList.Errors);

        #endregion

        /// <summary>
        /// One message per line; member names are not included.
        /// </summary>
        public override string ToString() => string.Join(Environment.NewLine, Errors.Select(e => e.Error));
    }
}
