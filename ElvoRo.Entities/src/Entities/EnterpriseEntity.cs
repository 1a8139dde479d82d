/*
 * Holds an enterprise's branding (a logo with its image type and two color codes) plus its sync
 * fields. Legacy properties marked [NotMapped] are read only during deserialization;
 * OnDeserialized copies their values onto the current properties when those are still unset or
 * still at their defaults. Validated changes go through the Update methods. These hand value-bound
 * specs to SpecHelper.Validate, which assigns only when every spec passes and reports all failures
 * together.
 */
using Common.Interfaces;
using ElvoRo.Entities.SubEntities;
using ElvoRo.Entities.Validations;
using ElvoRo.Validation;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace ElvoRo.Entities
{
    public class EnterpriseEntity : ISyncItemBase, IEntityBase
    {
        /// <summary>
        /// These defaults also act as markers: OnDeserialized treats a color equal to its default
        /// as not yet set. "#007FC5" has 7 characters; the header default adds two more hex digits
        /// for 9 characters, exactly the minimum its presence check requires.
        /// </summary>
        private const string _defaultButtonAndIconColorCode = "#007FC5";
        private const string _defaultHeaderTitleBackgroundColorCode = "#007FC5A6";

        public Guid Id { get; set; }

        /// <summary>
        /// Die Kundennummer des Hörgeräteakustikers
        /// </summary>
        public string CustomerNumber { get; set; }

        public byte[] Image { get; set; }

        public ImageType? ImageType { get; set; }

        public bool ShouldSync { get; set; }

        public bool IsDeleted { get; set; }

        public int ServerIndex { get; set; }

        #region DEPRECATED

        /// <summary>
        /// These obsolete members exist only to read old payloads. [NotMapped] keeps them out of
        /// the mapped schema, and OnDeserialized moves their values onto the current properties.
        /// </summary>
        [Obsolete("Use 'ButtonAndIconColorCode'")]
        [NotMapped]
        public string ButtonIconColor { get; set; }

        [Obsolete("Use 'HeaderTitleBackgroundColorCode'")]
        [NotMapped]
        public string HeaderColor { get; set; }

        [Obsolete("Use 'Image'")]
        [NotMapped]
        public byte[] LogoSlideInMenu { get; set; }

        [Obsolete("Use 'ImageType'")]
        [NotMapped]
        public string LogoContentType { get; set; }

        /// <summary>
        /// Runs after deserialization in serializers that honour [OnDeserialized]. ImageType is
        /// derived from LogoContentType only for the two known content types and only while
        /// ImageType is null. Image takes LogoSlideInMenu only while Image is null.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (LogoContentType == "image/png" && ImageType.HasValue == false)
                ImageType = ElvoRo.Entities.SubEntities.ImageType.Png;
            if (LogoContentType == "image/svg+xml" && ImageType.HasValue == false)
                ImageType = ElvoRo.Entities.SubEntities.ImageType.Svg;
            
            if (LogoSlideInMenu != null && Image == null)
                Image = LogoSlideInMenu;

            // Example: if ButtonAndIconColorCode is still "#007FC5" and ButtonIconColor is
            // "#112233", the result is "#112233". If the current property holds any other value,
            // that value is kept.
            if (ButtonIconColor != null && ButtonAndIconColorCode == _defaultButtonAndIconColorCode)
                ButtonAndIconColorCode = ButtonIconColor;

            if (HeaderColor != null && HeaderTitleBackgroundColorCode == _defaultHeaderTitleBackgroundColorCode)
                HeaderTitleBackgroundColorCode = HeaderColor;
        }

        #endregion

        public string ButtonAndIconColorCode { get; set; } = _defaultButtonAndIconColorCode;

        public string HeaderTitleBackgroundColorCode { get; set; } = _defaultHeaderTitleBackgroundColorCode;

        #region Update

        /// <summary>
        /// Both specs always run. The presence check needs at least 4 characters after trimming;
        /// the hex check accepts #RGB or #RRGGBB. "#12" fails both checks, "abcd" fails only the
        /// hex check, and null fails only the presence check. On any failure the old value is kept.
        /// </summary>
        public ErrorList UpdateButtonAndIconColorCode(string buttonAndIconColorCode)
            => SpecHelper.Validate(
                () => ButtonAndIconColorCode = buttonAndIconColorCode,

                new SpecWithValue<string>(
                    new EnterpriseButtonAndIconColorCodeVorhandenSpecification(),
                    buttonAndIconColorCode),
                new SpecWithValue<string>(
                    new EnterpriseButtonAndIconColorCodeIsHexWennGefuelltSpecification(),
                    buttonAndIconColorCode));

        /// <summary>
        /// Uses the same pattern as the button color, with a 9-character minimum and an eight-digit
        /// format. For example, "#007FC5" fails both checks here.
        /// </summary>
        public ErrorList UpdateHeaderTitleBackgroundColorCode(string headerTitleBackgroundColorCode)
            => SpecHelper.Validate(
                () => HeaderTitleBackgroundColorCode = headerTitleBackgroundColorCode,

                new SpecWithValue<string>(
                    new EnterpriseHeaderTitleBackgroundColorCodeVorhandenSpecification(),
                    headerTitleBackgroundColorCode),
                new SpecWithValue<string>(
                    new EnterpriseHeaderTitleBackgroundColorCodeIsHex8WennGefuelltSpecification(),
                    headerTitleBackgroundColorCode));

        /// <summary>
        /// Image and ImageType are assigned together, and only when all three specs pass. The size
        /// spec allows at most 256000 bytes.
        /// </summary>
        public ErrorList UpdateImage(byte[] image, ImageType? imageType, int? width, int? height)
            => SpecHelper.Validate(
                () => {
                    Image = image;
                    ImageType = imageType.Value;
                },

                new SpecWithValue<byte[]>(
                    new EnterpriseLogoFileSizeSpecification(),
                    image),
                new SpecWithValue<Tuple<int?, ImageType?>>(
                    new EnterpriseLogoPNGWidthWennVorhandenSpecification(),
                    Tuple.Create(width, imageType)),
                new SpecWithValue<Tuple<int?, ImageType?>>(
                    new EnterpriseLogoPNGHeightWennVorhandenSpecification(),
                    Tuple.Create(height, imageType)));

        #endregion
    }
}
