/*
 * Base for classes that fill a ResourceTooltip for one resource type. The constructor shares the
 * caller's container, so subclasses can resolve services through Use.
 */
using Elravan.Common;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public abstract class ResourceTooltipInitializer : Rambo.Common.ContainerDependent
    {
        protected string ResourceType { get; private set; }

        protected ResourceTooltipInitializer(IContainerDependent containerDependent, string resourceType)
        {
            ResourceType = resourceType;
            containerDependent.ShareContainer(this);
        }

        public abstract void Initialize(ResourceTooltip tooltip);
    }
}
