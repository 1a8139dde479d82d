/*
 * Plain data models: a group of hearing systems bought on one date, which notifies bindings of
 * changes and carries an expansion flag, plus simple records for a doctor, an enterprise's
 * branding colours and features, and a branch.
 */
using ElvoRo.Models.SubModels;
using ElvoRo.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace ElvoRo.Models
{
    public class DayGrouppedHearingSystems : NotifyPropertyChangedBase
    {
        /// <summary>
        /// As an auto-property it does not go through SetProperty, so bindings are not told when it
        /// changes.
        /// </summary>
        public bool IsExpanded { get; set; }

        private DateTime _boughtAt;
        public DateTime BoughtAt
        {
            get => _boughtAt;
            set => SetProperty(ref _boughtAt, value);
        }

        /// <summary>
        /// The field is public, so writing it directly skips SetProperty and its notification;
        /// assign through Products.
        /// </summary>
        public ObservableCollection<HearingSystem> _products;
        public ObservableCollection<HearingSystem> Products
        {
            get => _products;
            set => SetProperty(ref _products, value);
        }
    }

    public class Doctor
    {
        public Guid Id { get; set; }
        public string? Name { get; set; }
        /// <summary>
        /// These attributes only act where data-annotation validation runs, and both properties
        /// start null.
        /// </summary>
        [Required]
        public EnterpriseCommunication Communication { get; set; }
        [Required]
        public Address Address { get; set; }
    }

    public class Enterprise
    {
        private const string _defaultButtonAndIconColorCode = "#007FC5";
        private const string _defaultHeaderTitleBackgroundColorCode = "#007FC5A6";

        public Guid Id { get; set; }
        public byte[]? Image { get; set; }
        public ImageType? ImageType { get; set; }
        public int ServerIndex { get; set; }

        public string ButtonAndIconColorCode { get; set; } = _defaultButtonAndIconColorCode;
        public string HeaderTitleBackgroundColorCode { get; set; } = _defaultHeaderTitleBackgroundColorCode;

        /// <summary>
        /// Starts as an empty list, so callers can add features without a null check unless a
        /// setter assigns null.
        /// </summary>
        public List<AvailableFeature> AvailableFeatures { get; set; } = new List<AvailableFeature>();
    }

    public class Filial
    {
        public Guid Id { get; set; }
        public string? Name { get; set; }
        public int Plz { get; set; }
        public string? Stadt { get; set; }
        public string? Strasse { get; set; }
        public Kategorie Kategorie { get; set; }
    }
}
