/*
 * Checks that the toolbox item type named by etX12Parser's ToolboxItemAttribute creates exactly
 * one parser sited in a design surface's container, and that the same item still does so after a
 * BinaryFormatter round trip.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Lanrera;
using Xunit;

public class DesignerTests
{
    [Fact]
    public void ToolboxItemCreatesSitedParserAndSurvivesSerialization()
    {
        var attribute = (ToolboxItemAttribute)TypeDescriptor.GetAttributes(typeof(etX12Parser))[typeof(ToolboxItemAttribute)];
        // Passes typeof(etX12Parser) to the toolbox item type's constructor.
        var item = (ToolboxItem)System.Activator.CreateInstance(attribute.ToolboxItemType, typeof(etX12Parser));

        using (var surface = new DesignSurface())
        {
            // Loading a UserControl root gives the host a container that already holds one
            // component before any parser is created.
            surface.BeginLoad(typeof(UserControl));
            var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));

            IComponent[] created = item.CreateComponents(host);
            var parser = Assert.IsType<etX12Parser>(Assert.Single(created));
            Assert.Same(host.Container, parser.Site.Container);

            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, item);
            stream.Position = 0;
            var restored = (ToolboxItem)formatter.Deserialize(stream);

            Assert.IsType<etX12Parser>(Assert.Single(restored.CreateComponents(host)));
            Assert.Equal(3, host.Container.Components.Count); // the root and two parsers
        }
    }
}
