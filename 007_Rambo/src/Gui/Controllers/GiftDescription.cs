/*
 * Data holder for one daily gift: an optional amount, a sprite name, a definition id, a locked
 * flag, its kind and a wait time. The single constructor sets all of them, and they stay public so
 * they can be changed later.
 */
namespace Rambo.Gui.Controllers
{
    public class GiftDescription
    {
        public enum GiftType { resource, chest, hero, heroPart, heroConsumable };

        public int? value;
        public double waitTime;
        public string sprite;
        public string defId;
        public bool locked = false;
        public GiftType giftType = GiftType.resource;

        public GiftDescription(int? value, string sprite, string defId, bool locked, GiftType giftType, double waitTime)
        {
            this.value = value;
            this.sprite = sprite;
            this.defId = defId;
            this.locked = locked;
            this.giftType = giftType;
            this.waitTime = waitTime;
        }
    }
}
