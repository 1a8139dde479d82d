/*
 * Reports a German error keyed to MessageEntity.Subject, on top of a StringGefuelltSpecification
 * built with the argument 1; the base class decides what passes.
 */
using ElvoRo.Validation;
using ElvoRo.Validation.CommonSpecifications;
using Entity = ElvoRo.Entities;

namespace ElvoRo.Entities.Validations
{
    public class MessageSubjectGefuelltSpecification : StringGefuelltSpecification
    {
        public override ErrorList GetBrokenRuleMessages()
        {
            // The key "MessageEntity.Subject" is built with nameof, so it stays in step with
            // renames of the class or property.
            return new ErrorList(new ValidationError("Es muss ein Betreff angegeben werden",
                                                     nameof(Entity.MessageEntity) +
                                                     "."                          +
                                                     nameof(Entity.MessageEntity.Subject)));
        }
        public MessageSubjectGefuelltSpecification() : base(1)

        {
        }
    }
}
