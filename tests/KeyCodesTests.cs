/*
 * Exercises the license-key generator window end to end: each test opens a Form1, sets its private
 * controls through Ui.Get, clicks the generate menu item and checks the email text left in edOut.
 * Clicks that may raise message boxes go through Ui.Answer, which returns the box texts, so an
 * empty list means no warning appeared. The last test skips the form and pairs KeyGen with
 * KeyReader to check that fields and the installation date survive a round trip.
 */
using System;
using System.Windows.Forms;
using BelsaVel.KeyCodes;
using Infragistics.Win.UltraWinEditors;
using Xunit;

public class KeyCodesTests
{
    /// <summary>
    /// The new-license and add-on emails follow this banner prefix with "CODE &gt;", while the
    /// licensed-trial email follows it directly with " &gt;".
    /// </summary>
    const string KeyStart = " =-=-=-=-=-=-< LICENSE KEY";

    static Form1 Open()
    {
        Form1 form = new Form1();
        form.Show();
        return form;
    }

    static string Generate(Form1 form)
    {
        // The result is whatever text the click left in edOut, so it is only meaningful after the
        // menu item has run.
        Ui.Get<MenuItem>(form, "mnGenerateKey").PerformClick();
        return Ui.Get<TextBox>(form, "edOut").Text;
    }

    [Fact]
    public void NewLicenseEmailHoldsDetailsAndSignedKeyAndReachesClipboard()
    {
        Form1 form = Open();
        Ui.Get<CheckBox>(form, "ckWebInterface").Checked = true;
        Ui.Get<TextBox>(form, "edRegTo").Text = "Acme Ltd";

        string mail = Generate(form);

        Assert.StartsWith("Thank you for your purchase", mail);
        // The install-by date is expected seven days after today, in DateTime's default string
        // form.
        Assert.Contains("LICENSE DETAILS\r\nThis key must be installed by: " + DateTime.Today.AddDays(7), mail);
        // No user count is set here, so five is the form's default.
        Assert.Contains("Registered to: Acme Ltd\r\nSchedulable users: 5\r\n", mail);
        Assert.Contains("QuickBooks interface optional add on:  Not purchased", mail);
        Assert.Contains("Web interface optional add on: YES", mail);
        Assert.DoesNotContain("stop working after", mail);
        // The key banner must be followed by the signed XML and must come after the license
        // details.
        int key = mail.IndexOf(KeyStart + "CODE >-=-=-=-=-=-=- \r\n<?xml");
        Assert.True(key > mail.IndexOf("LICENSE DETAILS"));
        // The signed XML ends with a Signature element, then its root's closing tag, then the
        // closing banner.
        Assert.Matches(@"</Signature>\s*</\w+> \r\n=-=-=-=-", mail.Substring(key));
        // The whole email, not just the key, is expected on the clipboard.
        Assert.Equal(mail, Clipboard.GetText());
        form.Close();
    }

    [Fact]
    public void AddOnAndLicensedTrialGiveTheirEmailsAndTheTrialWithoutExpiryWarns()
    {
        Form1 form = Open();
        UltraOptionSet type = Ui.Get<UltraOptionSet>(form, "setType");

        // Index 1 yields the add-on purchase email and index 2 the licensed-trial email.
        type.CheckedIndex = 1;
        Assert.Empty(Ui.Answer(() => Generate(form)));
        string addOn = Ui.Get<TextBox>(form, "edOut").Text;
        Assert.StartsWith("Thank you for your additional license purchase!", addOn);
        Assert.Contains("LICENSE DETAILS", addOn);
        Assert.Contains(KeyStart + "CODE >", addOn);

        type.CheckedIndex = 2;
        // A trial without an expiry still produces its email, but only after exactly one warning
        // box.
        Assert.Equal(new[] { "WARNING: A licensed trial should have an expiry date" }, Ui.Answer(() => Generate(form)));
        string trial = Ui.Get<TextBox>(form, "edOut").Text;
        Assert.StartsWith("Thank you for evaluating", trial);
        Assert.Contains(KeyStart + " >-=-=-=-=-=-=- \r\n<?xml", trial);
        Assert.DoesNotContain("<Expires>", trial);
        form.Close();
    }

    [Fact]
    public void ThirtyOneDaysPutsExpiryIntoKeyAndDetails()
    {
        Form1 form = Open();
        Ui.Get<UltraOptionSet>(form, "setType").CheckedIndex = 2;
        // This button supplies a 31-day expiry, which suppresses the warning and adds an Expires
        // element in XmlConvert format.
        Ui.Get<Button>(form, "btn31Days").PerformClick();

        string mail = null;
        // The mail is captured inside the lambda because Answer returns only the box texts.
        Assert.Empty(Ui.Answer(() => mail = Generate(form)));

        Assert.Contains("<Expires>" + System.Xml.XmlConvert.ToString(DateTime.Today.AddDays(31)) + "</Expires>", mail);
        Assert.Contains("*** This has been provided for temporary evaluation purposes only *** \r\nThis key will stop working after: ", mail);
        form.Close();
    }

    [Fact]
    public void ValidateKeyAcceptsTheGeneratedEmailAndRejectsTamperedOrMissingKeys()
    {
        Form1 form = Open();
        TextBox edOut = Ui.Get<TextBox>(form, "edOut");
        MenuItem validate = Ui.Get<MenuItem>(form, "mnuReadKey");
        string mail = Generate(form);

        string ok = Assert.Single(Ui.Answer(validate.PerformClick));
        // The untouched default form reads back as an unregistered trial with five users and no
        // expiry.
        Assert.StartsWith("Key is OK:\r\nExpires: n/a\r\nUnregistered trial\r\n5\r\n", ok);
        Assert.EndsWith("\r\nInstallable: True", ok);

        // Editing the user count after signing must invalidate the signature.
        edOut.Text = mail.Replace("<TotalScheduleableUsers>5<", "<TotalScheduleableUsers>6<");
        Assert.Equal(new[] { "Error: Signature not valid, key has been tampered with." }, Ui.Answer(validate.PerformClick));

        edOut.Text = "";
        Assert.Equal(new[] { "Error: could not find license XML in text." }, Ui.Answer(validate.PerformClick));
        form.Close();
    }

    [Fact]
    public void ReaderReportsPassedInstallDateAndReadsFieldsAsGenerated()
    {
        KeyGen gen = new KeyGen();
        gen.RegisteredTo = "Acme Ltd";
        gen.ScheduleableUsers = 12;
        gen.FeatureQuickBooksInterface = true;
        gen.FeaturePeachTreeInterface = true;
        KeyReader permanent = new KeyReader(gen.Generate());
        Assert.True(permanent.IsValid);
        Assert.True(permanent.Installable);
        Assert.Null(permanent.Expires);
        Assert.Equal(12, permanent.ScheduleableUsers);
        Assert.True(permanent.FeatureQuickBooksInterface);
        Assert.True(permanent.FeaturePeachTreeInterface);
        Assert.False(permanent.FeatureWebInterface);

        // Expiry is ten days away but the install-by date was yesterday, so the reader reports the
        // install as expired yet still reads Expires.
        gen.Expires = DateTime.Today.AddDays(10);
        gen.InstallableUntil = DateTime.Today.AddDays(-1);
        KeyReader late = new KeyReader(gen.Generate());
        Assert.Equal("Error: Installation key has expired.", late.Status);
        Assert.False(late.Installable);
        Assert.Equal(DateTime.Today.AddDays(10), late.Expires);
    }
}
