/*
 * Supplies a designer toolbox entry that creates an etX12Parser through the design surface's host
 * and reports that component type by its full name.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;

namespace Lanrera
{
    [Serializable]
    public class etX12ParserToolboxItem : ToolboxItem
    {
        public etX12ParserToolboxItem(Type t) : base(t)
        {
        }

        /// <summary>
        /// Restores a stored item; ToolboxItem reads its own data back in Deserialize.
        /// </summary>
        protected etX12ParserToolboxItem(SerializationInfo info, StreamingContext context)
        {
            Deserialize(info, context);
        }

        public override string ComponentType
        {
            get { return "Lanrera.etX12Parser"; }
        }

        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            // Creating through the host instead of with new sites the component in the designer,
            // so it gets a name and joins the designed container.
            etX12Parser c = (etX12Parser)host.CreateComponent(typeof(etX12Parser));
            return new IComponent[] { c };
        }
    }
}
