/*
 * Fills a dynamic statistics parameter object from player state and keeps running spent and
 * received tallies inside it. fillPlayerResources and fillClanData copy values found under
 * storage.data.self and treat each missing level of nesting as absent. Each spend and receive
 * method reads a pipe-joined tally string from a field of params, rebuilds it as a
 * ProductsCollectionParams, merges one record by name and writes the serialized result back, so
 * repeated calls on the same params accumulate. Resource tallies go to premium fields for "real"
 * and to grind fields for every other resource.
 */
using haxe.lang;
using haxe.root;
using evtedor.core;
namespace evtedor.modules {
    public class StatUtils : haxe.lang.HxObject {
        public StatUtils(haxe.lang.EmptyObject empty) {
        }


        public StatUtils() {
            StatUtils.__hx_ctor_rambo_modules_StatUtils(this);
        }

        
        protected static void __hx_ctor_rambo_modules_StatUtils(StatUtils __hx_this) {
        }
        
        /// <summary>
        /// Each lookup is guarded step by step (self, then player, then resources), so missing
        /// player data skips the copy block instead of throwing; storage itself must not be null.
        /// </summary>
        public static void fillPlayerResources(object @params, DataStorage storage, PlayerModule player){
            object self = Runtime.getField(storage.data, "self", 1280347020, true);
            object v = self != null ? Runtime.getField(self, "player", 934865761, true) : null;
            object plData = v != null ? Runtime.getField(v, "resources", 967890917, true) : null;

            if(plData != null){
                object plData1 = plData;

                // Each resource count is copied only when its key exists, so an absent resource
                // leaves its param unset. The key "real" is written as realsAmt.
                if(Reflect.hasField(plData1, "product")){
                    Runtime.setField(@params, "productAmt", 815933977, Reflect.field(plData1, "product"));
                }

                if(Reflect.hasField(plData1, "bucks")){
                    Runtime.setField(@params, "bucksAmt", 1678310416, Reflect.field(plData1, "bucks"));
                }

                if(Reflect.hasField(plData1, "wood")){
                    Runtime.setField(@params, "woodAmt", 1641852123, Reflect.field(plData1, "wood"));
                }

                if(Reflect.hasField(plData1, "stone")){
                    Runtime.setField(@params, "stoneAmt", 67645091, Reflect.field(plData1, "stone"));
                }

                if(Reflect.hasField(plData1, "iron")){
                    Runtime.setField(@params, "ironAmt", 1432249760, Reflect.field(plData1, "iron"));
                }

                if(Reflect.hasField(plData1, "real")){
                    Runtime.setField(@params, "realsAmt", 612928947, Reflect.field(plData1, "real"));
                }
            }

            // Limits are written for five resources, with no limit field for real. A null player
            // skips all of them.
            if(player != null){
                Runtime.setField(@params, "productAmtMax", 877997579, player.getResourceLimit("product"));
                Runtime.setField(@params, "bucksAmtMax", 1837805684, player.getResourceLimit("bucks"));
                Runtime.setField(@params, "woodAmtMax", 1901285513, player.getResourceLimit("wood"));
                Runtime.setField(@params, "stoneAmtMax", 79764417, player.getResourceLimit("stone"));
                Runtime.setField(@params, "ironAmtMax", 99328228, player.getResourceLimit("iron"));
            }

            object self1 = Runtime.getField(storage.data, "self", 1280347020, true);
            object iapMoney = self1 != null ? Runtime.getField(self1, "moneySpentIapPurchased", 1884821241, true) : null;

            // Revenue is set only when a spent-money value exists, and that value is converted to
            // an int first.
            if(iapMoney != null){
                Runtime.setField(@params, "revenue", 452538844, (object)Runtime.toInt(iapMoney));
            }

            object self2 = Runtime.getField(storage.data, "self", 1280347020, true);
            object v2 = self2 != null ? Runtime.getField(self2, "reputation", 1779036217, true) : null;
            object v3 = v2 != null ? Reflect.field(v2, "force") : null;

            // Unlike the resource fields, forceAmt is always written and defaults to 0 when self,
            // reputation or force is missing.
            Runtime.setField(@params, "forceAmt", 708232413, ((object)(((int)(( (v3 != null) ? (( Runtime.toInt(v3) )) : (0)) )) )));

            object self3 = Runtime.getField(storage.data, "self", 1280347020, true);
            object v4 = self3 != null ? Runtime.getField(self3, "reputation", 1779036217, true) : null;
            object v5 = v4 != null ? Reflect.field(v4, "loyality") : null;

            // loyalityAmt gets the same default of 0.
            Runtime.setField(@params, "loyalityAmt", 1065738811, ((object)(((int)(( (v5 != null) ? (( Runtime.toInt(v5) )) : (0)) )) )));
        }

        /// <summary>
        /// Writes clanId and clanRole only when the lookup for each one yields a non-null string.
        /// </summary>
        public static void fillClanData(object @params, DataStorage storage){
            object self = Runtime.getField(storage.data, "self", 1280347020, true);
            string clanId = self != null ? Runtime.toString(Runtime.getField(self, "clanId", 84724049, true)) : null;

            if(clanId != null){
                Runtime.setField(@params, "clanId", 84724049, (object)clanId);
            }

            object self1 = Runtime.getField(storage.data, "self", 1280347020, true);
            string clanRole = self1 != null ? Runtime.toString(Runtime.getField(self1, "clanRole", 2127176300, true)) : null;

            if(clanRole != null){
                Runtime.setField(@params, "clanRole", 2127176300, (object)clanRole);
            }
        }

        /// <summary>
        /// Zero or negative amounts are ignored, so nothing is written and no empty tally field is
        /// created.
        /// </summary>
        public static void spendItem(object @params, string itemName, string itemType, int amount){
            if(amount <= 0){
                return;
            }

            object v = Runtime.getField(@params, "itemsSpent", 1226498894, true);
            string data = v != null ? Runtime.toString(v) : null;
            // A missing itemsSpent field is passed as "", so the collection starts empty.
            ProductsCollectionParams _receivedItems = new ProductsCollectionParams(data != null ? data : "");

            // Merges by item name, and the type of an item already in the tally wins. For example,
            // itemsSpent "gem;2;box" plus spendItem(params, "gem", "box", 3) stores "gem;5;box".
            _receivedItems.addProduct(ProductParams.createItem(itemName, amount, itemType));
            Runtime.setField(@params, "itemsSpent", 1226498894, _receivedItems.get_data());
        }

        /// <summary>
        /// Follows the same steps as spendItem, on the itemsReceived field.
        /// </summary>
        public static void receiveItem(object @params, string itemName, string itemType, int amount){
            if(amount <= 0){
                return;
            }

            object v = Runtime.getField(@params, "itemsReceived", 491236673, true);
            string data = v != null ? Runtime.toString(v) : null;
            ProductsCollectionParams _receivedItems = new ProductsCollectionParams(data != null ? data : "");

            _receivedItems.addProduct(ProductParams.createItem(itemName, amount, itemType));
            Runtime.setField(@params, "itemsReceived", 491236673, _receivedItems.get_data());
        }

        public static void spendResource(object @params, string res, int amount){
            if(amount <= 0){
                return;
            }

            bool isPremium;
            // Only the resource name "real" counts as premium.
            if(res == "real"){
                isPremium = true;
            }else{
                isPremium = false;
            }

            // Which field is read depends on the tier, so premium and grind spending are kept in
            // separate tallies.
            object v = Runtime.getField(@params, (isPremium ? "premiumSpent" : "grindSpent"), (isPremium ? 1970549143 : 833091386), true);
            string data = v != null ? Runtime.toString(v) : null;

            ProductsCollectionParams _spentItems = new ProductsCollectionParams(data != null ? data : "");

            // For example, grindSpent "wood;5;GRIND" with spendResource(params, "wood", 3) gives
            // "wood;8;GRIND", and spendResource(params, "real", 10) with no premiumSpent yet gives
            // "real;10;PREMIUM".
            _spentItems.addProduct(ProductParams.createVirtualCurrency(res, amount, isPremium));

            // Writes back to the same field that was read, picked by the same flag.
            if(isPremium){
                Runtime.setField(@params, "premiumSpent", 1970549143, _spentItems.get_data());
            }else{
                Runtime.setField(@params, "grindSpent", 833091386, _spentItems.get_data());
            }
        }

        /// <summary>
        /// Mirrors spendResource, on premiumReceived and grindReceived.
        /// </summary>
        public static void receiveResource(object @params, string res, int amount){
            if(amount <= 0){
                return;
            }

            bool isPremium;
            if(res == "real"){
                isPremium = true;
            }else{
                isPremium = false;
            }

            object v = Runtime.getField(@params, (isPremium ? "premiumReceived" : "grindReceived"), (isPremium ? 762557080 : 1978062037), true);
            string data = v != null ? Runtime.toString(v) : null;

            ProductsCollectionParams _receivedItems = new ProductsCollectionParams(data != null ? data : "");

            _receivedItems.addProduct(ProductParams.createVirtualCurrency(res, amount, isPremium));

            if(isPremium){
                Runtime.setField(@params, "premiumReceived", 762557080, _receivedItems.get_data());
            }else{
                Runtime.setField(@params, "grindReceived", 1978062037, _receivedItems.get_data());
            }
        }
    }
}
