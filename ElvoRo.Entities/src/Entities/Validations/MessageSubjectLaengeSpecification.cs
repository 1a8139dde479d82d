/*
 * Limits a message subject through StringGefuelltMaxLaengeSpecification, set to 100 characters,
 * and gives a German error keyed to MessageEntity.Subject.
 */
using ElvoRo.Validation;
using ElvoRo.Validation.CommonSpecifications;
using Entity = ElvoRo.Entities;

namespace ElvoRo.Entities.Validations
{
    public class MessageSubjectLaengeSpecification : StringGefuelltMaxLaengeSpecification
    {
        public MessageSubjectLaengeSpecification() : base(100)
        {
        }
        
        public override ErrorList GetBrokenRuleMessages()
        {
            // MaxLength is read from the base class, which the constructor sets to 100, so the
            // message shows 100 and follows any change to that argument.
            return new ErrorList(new ValidationError($"Der Betreff darf maximal {MaxLength} Zeichen lang sein.",
                                                     nameof(Entity.MessageEntity) +
                                                     "."                          +
                                                     nameof(Entity.MessageEntity.Subject)));
        }
    }
}
