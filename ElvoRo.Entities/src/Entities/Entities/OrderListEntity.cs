/*
 * Groups one customer's OrderEntity records into a list with sync state, matching the glasses and
 * contact-lens lists. ShouldSync starts true and SynchronizedAt starts null.
 */
using System;
using System.Collections.Generic;
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;

namespace ElvoRo.Entities.Entities
{
    public class OrderListEntity : ISyncModelBase, IHaveEntityList<OrderEntity>
    {        
        #region Propiedades *******************************
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public bool ShouldSync { get; set; } = true;

        public string SynchronizedAt { get; set; } = null;

        public List<OrderEntity> EntityList { get; set; }
        #endregion
    }
}
