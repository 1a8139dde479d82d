/*
 * Each test builds a fresh entity, calls its Update method with values on both sides of a rule,
 * and checks the returned result's IsOk, HasErrors or Errors. It also checks that the entity's
 * member still holds the last accepted value after a rejection, and that each error names its
 * member as "Entity.Member".
 */
using ElvoRo.Entities;
using ElvoRo.Entities.SubEntities;

namespace ElvoRo.Tests;

/// <summary>
/// The validation rules behind the Update methods of the 003 entities: a value is taken only when
/// every rule passes, and each broken rule reports its message against the entity's member.
/// </summary>
public class ValidationRulesTests
{
    [Fact]
    public void ButtonColour_TakesAShortHexCode_AndRejectsANonHexCodeUnchanged()
    {
        var enterprise = new EnterpriseEntity();

        Assert.True(enterprise.UpdateButtonAndIconColorCode("#0AF").IsOk);
        Assert.Equal("#0AF", enterprise.ButtonAndIconColorCode);

        // "#12345G" fails only because G is not a hex digit; the earlier "#0AF" must stay in
        // place.
        var errors = enterprise.UpdateButtonAndIconColorCode("#12345G");

        Assert.True(errors.HasErrors);
        Assert.Equal("#0AF", enterprise.ButtonAndIconColorCode);
        Assert.Equal("EnterpriseEntity.ButtonAndIconColorCode", Assert.Single(Assert.Single(errors.Errors).MemberNames));
    }

    [Fact]
    public void HeaderColour_NeedsEightHexDigits()
    {
        var enterprise = new EnterpriseEntity();

        Assert.True(enterprise.UpdateHeaderTitleBackgroundColorCode("#11223344").IsOk);
        // Six hex digits are rejected where eight pass, so the stored value stays "#11223344".
        Assert.True(enterprise.UpdateHeaderTitleBackgroundColorCode("#112233").HasErrors);
        Assert.Equal("#11223344", enterprise.HeaderTitleBackgroundColorCode);
    }

    [Fact]
    public void Subject_IsCappedAtHundredCharacters_AndReportedAgainstMessageSubject()
    {
        var message = new MessageEntity();

        Assert.True(message.UpdateSubject(new string('a', 100)).IsOk);

        // 101 characters is one over the cap; exactly 100 passed above, so the limit is inclusive.
        var error = Assert.Single(message.UpdateSubject(new string('b', 101)).Errors);

        Assert.Equal("Der Betreff darf maximal 100 Zeichen lang sein.", error.Error);
        Assert.Equal("MessageEntity.Subject", Assert.Single(error.MemberNames));
        Assert.Equal(new string('a', 100), message.Subject);
    }

    [Fact]
    public void SubjectAndContent_MustBeFilled()
    {
        var message = new MessageEntity();

        Assert.Equal("MessageEntity.Subject", Assert.Single(Assert.Single(message.UpdateSubject("").Errors).MemberNames));
        // Whitespace-only content counts as empty, and Content stays null because no value was
        // ever accepted.
        Assert.Equal("MessageEntity.Content", Assert.Single(Assert.Single(message.UpdateContent("   ").Errors).MemberNames));
        Assert.Null(message.Content);
    }

    [Fact]
    public void Logo_IsCheckedForFileSize_AndForPngDimensionsOnly()
    {
        var enterprise = new EnterpriseEntity();
        var small = new byte[1024];

        // 700 by 200 lies within the 600–900px width and 100–900px height ranges.
        Assert.True(enterprise.UpdateImage(small, ImageType.Png, 700, 200).IsOk);
        Assert.Equal(ImageType.Png, enterprise.ImageType);

        // An SVG has no pixel size to check.
        Assert.True(enterprise.UpdateImage(small, ImageType.Svg, 10, 10).IsOk);

        // 250 * 1024 + 1 = 256001 bytes is one byte over the limit, width 500 is below 600 and
        // height 1000 is above 900, so all three rules report together.
        var errors = enterprise.UpdateImage(new byte[250 * 1024 + 1], ImageType.Png, 500, 1000);

        Assert.Equal(3, errors.Errors.Count);
        Assert.Contains(errors.Errors, e => e.Error == "Die Dateigröße des Logos darf maximal 250KB betragen.");
        Assert.Contains(errors.Errors, e => e.Error == "Die Breite des Bildes sollte zwischen 600px & 900px liegen.");
        Assert.Contains(errors.Errors, e => e.Error == "Die Höhe des Bildes sollte zwischen 100px & 900px liegen.");
        // The rejected PNG leaves ImageType at Svg from the last accepted call.
        Assert.Equal(ImageType.Svg, enterprise.ImageType);
    }
}
