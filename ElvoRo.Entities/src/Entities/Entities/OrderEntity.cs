/*
 * Holds one customer order: its title, description, number and creation time, a completion flag,
 * and status text, note, date and icon. CreatedAt defaults to DateTime.MinValue and IsCompleted to
 * false, while every status field can stay null.
 */
using System;
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;

namespace ElvoRo.Entities.Entities
{
    public class OrderEntity : IEntityBase, IHaveCustomerId
    {
        #region Propiedades *******************************
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string OrderNumber { get; set; }

        public DateTime CreatedAt { get; set; } = DateTime.MinValue;

        public bool IsCompleted { get; set; } = false;

        public string StatusText { get; set; }

        public string StatusNote { get; set; }

        public DateTime? StatusDate { get; set; }

        public int? StatusIcon { get; set; }
        #endregion
    }
}
