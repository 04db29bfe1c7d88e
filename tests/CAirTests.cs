/*
 * Checks CAir's humidity results and the properties that a property grid would list for it.
 */
using System.ComponentModel;
using System.Linq;
using SSim;
using Xunit;

namespace Tests
{
    public class CAirTests
    {
        [Fact]
        public void HumidityFromDryAndWetBulb()
        {
            // 30 °C dry bulb and 20 °C wet bulb should give about 40 % relative humidity; equal
            // bulbs mean saturation, about 100 %.
            Assert.InRange(new CAir(30, 20).RH, 39.1, 40.1);
            Assert.InRange(new CAir(25, 25).RH, 99.5, 100.5);

            double db = 30, wb = 20, h = 0, rh = 0;
            CAirProp.humid(ref db, ref wb, 101325, ref h, ref rh);
            // At 101325 Pa, standard sea-level pressure, the enthalpy is about 57 kJ per kg of dry
            // air.
            Assert.InRange(h, 56.5, 57.5);
        }

        [Fact]
        public void GridShowsOnlyTheAirCondition()
        {
            // Only browsable properties are kept, so exactly these four sorted names are expected.
            string[] names = TypeDescriptor.GetProperties(new CAir(30, 20), new System.Attribute[] { BrowsableAttribute.Yes })
                .Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "pDB", "pFlowrate", "pRH", "pWB" }, names);
        }
    }
}
