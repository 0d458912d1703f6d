/*
 * Checks that the TypeConverter of each listed vector, box, line and sphere type turns a value
 * into text and back into an equal value. It does this once with invariant text and once under
 * German formatting, where the decimal separator is a comma. Assert.Equal relies on each type's
 * own equality.
 */
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Valnelio.Vector;
using Xunit;

public class ConverterTests
{
    /// <summary>
    /// Writes the value as invariant text with the converter found for its runtime type, then
    /// parses that text with the same converter, so a type whose converter cannot read strings
    /// fails here.
    /// </summary>
    static object RoundTrip(object value)
    {
        var converter = TypeDescriptor.GetConverter(value.GetType());
        return converter.ConvertFromInvariantString(converter.ConvertToInvariantString(value));
    }

    [Fact]
    public void EveryTypeReadsBackTheTextItWrites()
    {
        // The values mix negatives, fractions and a small float, 3E-05, whose text may use
        // exponent notation.
        var values = new object[]
        {
            new SVec2d(1.5, -2.25), new SVec2f(1.5f, -2.25f), new SVec2i32(-3, 4), new SVec2s(-3, 4),
            new SVec3d(1.5, -2.25, 3E-05), new SVec3f(1.5f, -2.25f, 3E-05f), new SVec3i32(-3, 4, 5),
            new SVec3decimal(1.5m, -2.25m, 3m), new SVec4d(1.5, -2.25, 3E-05, 4), new SVec4f(1.5f, -2.25f, 3E-05f, 4),
            new SVec4i32(-3, 4, 5, 6), new SBox1d(-1.5, 2.25), new SBox1f(-1.5f, 2.25f),
            new SBox2d(-1.5, 2.25, 3.5, 4.75), new SBox2f(-1.5f, 2.25f, 3.5f, 4.75f), new SBox2i32(-1, 2, 3, 4),
            new SBox3d(-1.5, 2.25, -3, 3.5, 4.75, 5), new SBox3f(-1.5f, 2.25f, -3, 3.5f, 4.75f, 5), new SBox3i32(-1, 2, -3, 3, 4, 5),
            new SLineF(new SVec3f(1.5f, -2, 0.25f), new SVec3f(2.5f, -2, 0.25f)),
            new SLineD(new SVec3d(1.5, -2, 0.25), new SVec3d(2.5, -2, 0.25)),
            new SSphereD(new SVec3d(1.5, -2, 0), 0.5), new SSphereF(new SVec3f(1.5f, -2, 0), 0.5f),
        };
        foreach (var value in values)
        {
            Assert.Equal(value, RoundTrip(value));
        }
    }

    [Fact]
    public void TextReadsBackUnderADecimalCommaCulture()
    {
        // The thread's culture is restored in finally, so later tests on this thread keep their
        // culture even when an assertion throws.
        var saved = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // Integer types are left out here, since only fractional parts are written with the
            // decimal separator.
            var values = new object[]
            {
                new SVec2d(1.5, -2.25), new SVec2f(1.5f, -2.25f), new SVec3d(1.5, -2.25, 3), new SVec3f(1.5f, -2.25f, 3),
                new SVec3decimal(1.5m, -2.25m, 3m), new SVec4d(1.5, -2.25, 3, 4), new SVec4f(1.5f, -2.25f, 3, 4),
                new SBox1d(-1.5, 2.25), new SBox1f(-1.5f, 2.25f), new SBox2d(-1.5, 2.25, 3.5, 4.75), new SBox2f(-1.5f, 2.25f, 3.5f, 4.75f),
                new SBox3d(-1.5, 2.25, -3, 3.5, 4.75, 5), new SBox3f(-1.5f, 2.25f, -3, 3.5f, 4.75f, 5),
                new SLineF(new SVec3f(1.5f, -2, 0.25f), new SVec3f(2.5f, -2, 0.25f)),
                new SLineD(new SVec3d(1.5, -2, 0.25), new SVec3d(2.5, -2, 0.25)),
                new SSphereD(new SVec3d(1.5, -2, 0), 0.5), new SSphereF(new SVec3f(1.5f, -2, 0), 0.5f),
            };
            foreach (var value in values)
            {
                var converter = TypeDescriptor.GetConverter(value.GetType());
                // Unlike RoundTrip, these overloads format and parse with the current culture,
                // de-DE here.
                Assert.Equal(value, converter.ConvertFromString(converter.ConvertToString(value)));
            }
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = saved;
        }
    }
}
