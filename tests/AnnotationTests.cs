/*
 * Checks the two things an Annotation must keep. AnnotationColor must convert back to an equal
 * Color, and XmlSerializer must round-trip an annotation's text, location, font and colour.
 */
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using MineLix;
using Xunit;

namespace ImageSynthesis.Tests
{
    public class AnnotationTests
    {
        [Fact]
        public void Color_ConvertsBackToTheSameColour_NamedOrNot()
        {
            // This covers an unnamed colour with alpha 128, a known colour and a system colour.
            // Color equality also compares whether a colour is named, so each must come back in
            // the same form.
            Assert.Equal(Color.FromArgb(128, 10, 20, 30), (Color)(AnnotationColor)Color.FromArgb(128, 10, 20, 30));
            Assert.Equal(Color.Red, (Color)(AnnotationColor)Color.Red);
            Assert.Equal(SystemColors.ActiveBorder, (Color)(AnnotationColor)SystemColors.ActiveBorder);
        }

        [Fact]
        public void Xml_KeepsTextPlaceFontAndColourOfAnAnnotation()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Annotation));
            // The loop runs once with a named colour and once with an unnamed one of the same
            // alpha.
            foreach (Color color in new Color[] { Color.Red, Color.FromArgb(255, 1, 2, 3) })
            {
                Annotation a = new Annotation(new Bitmap(10, 10), Color.White, "name", new Font("Arial", 12, FontStyle.Bold), color);
                a.Location = new Point(7, 8);
                StringWriter xml = new StringWriter();
                serializer.Serialize(xml, a);

                Annotation back = (Annotation)serializer.Deserialize(new StringReader(xml.ToString()));

                Assert.Equal("name", back.Text);
                Assert.Equal(new Point(7, 8), back.Location);
                // Font equality compares family, size, style and unit, so bold 12 pt Arial must
                // survive the XML.
                Assert.Equal(a.Font, back.Font);
                Assert.Equal(color, (Color)back.Color);
            }
        }
    }
}
