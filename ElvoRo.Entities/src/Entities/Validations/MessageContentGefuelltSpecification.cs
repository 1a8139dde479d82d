/*
 * Reports a German error keyed to MessageEntity.Content, on top of a StringGefuelltSpecification
 * built with the argument 1; the base class decides what passes.
 */
using ElvoRo.Validation;
using ElvoRo.Validation.CommonSpecifications;
using Entity = ElvoRo.Entities;

namespace ElvoRo.Entities.Validations
{
    public class MessageContentGefuelltSpecification : StringGefuelltSpecification
    {
        public override ErrorList GetBrokenRuleMessages()
        {
            // The key "MessageEntity.Content" is built with nameof, so renaming the class or its
            // Content property updates it.
            return new ErrorList(new ValidationError("Es muss ein Inhalt angegeben werden",
                                                     nameof(Entity.MessageEntity) +
                                                     "."                          +
                                                     nameof(Entity.MessageEntity.Content)));
        }

        public MessageContentGefuelltSpecification() : base(1)
        {
        }
    }
}
