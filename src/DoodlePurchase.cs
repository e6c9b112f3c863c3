/*
 * Turns a store SKU into goods: Purchase finds the SKU's 1-based package, passes its sale goods
 * and then its gift goods to grant, marks that package bought in UISalesPromotion and flushes
 * PlayerPrefs.
 */
using UnityEngine;

// Grants a bought flash-sale package ("sale_1".."sale_3": UISalesPromotion.giftPackages 1..3).
public static class DoodlePurchase {

    public static void Purchase(string sku) {
        // IndexOf gives -1 for an unknown SKU, so index is 0 and nothing is granted; "sale_2"
        // gives 2, which is package slot 1.
        int index = System.Array.IndexOf(new string[] { "sale_1", "sale_2", "sale_3" }, sku) + 1;
        if (index == 0) return;
        UISalesPromotion.GiftPackage package = UISalesPromotion.giftPackages[index - 1];
        grant(package.saleGoodsType, package.saleGoodsNum);
        grant(package.giftGoodsType, package.giftGoodsNum);
        UISalesPromotion.setOverGiftPackagePurchase(index);
        PlayerPrefs.Save();
    }

    static void grant(UISalesPromotion.SellGoodsType type, int num) {
        switch (type) {
            case UISalesPromotion.SellGoodsType.Gold:
                GameData.AddGold(num);
                break;
            case UISalesPromotion.SellGoodsType.Diamond:
                GameData.AddDiamond(num);
                break;
            case UISalesPromotion.SellGoodsType.Missile:
                // Missile and Robot grant the one item named by UISalesPromotion's ID, and num is
                // not used for them.
                PlayerWeaponData.setBuyWeapon(PlayerWeaponData.getPlayerWeaponData(UISalesPromotion.playerMissileId));
                break;
            case UISalesPromotion.SellGoodsType.Robot:
                PlayerRobotData.setBuyState(PlayerRobotData.getPlayerRobotData(UISalesPromotion.playerRobotId));
                break;
        }
    }
}
