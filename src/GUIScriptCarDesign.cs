/*
 * Builds the car-design screen: five tab buttons pick a car part, and a vertical scroll box lists
 * one row per variant of that part for the current car. GUIScriptCarDesign owns the tabs, the row
 * prototype and the list of rows; SetActiveTab decides whether to rebuild the rows with ResetTab
 * or only refresh them with UpdateTab. Each CarDesignItem reads the current car number and part
 * back from its parent script, so those must be set before a row is created or updated. Row
 * buttons report choices only through the three public CarDesignCallback fields, and do nothing
 * while a field is null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tab of the part selector; the index passed in picks its preset elements, so index 2 uses
/// "cardesign_tab_notactive2", "cardesign_tab_active2", "cardesign_tab_icon_2" and
/// "cardesign_tab_icon_2_down".
/// </summary>
public class CarDesignTabButton
{
    IGUIImage imageButton;
    IGUISprite spriteDefault;
    IGUISprite spriteActive;
    IGUIImage imageIcon;
    IGUIImage imageIconDown;
    CarPart carPart;

    public CarDesignTabButton(GUIPreset preset, CarPart carPart, int index)
    {
        this.carPart = carPart;
        imageButton = preset.GetImage("cardesign_tab_notactive" + index);
        // The sprite the image has at construction is kept so the tab can return to it when
        // deactivated.
        spriteDefault = imageButton.Sprite;
        spriteActive = preset.GetSprite("cardesign_tab_active" + index);
        imageIcon = preset.GetImage("cardesign_tab_icon_" + index);
        imageIconDown = preset.GetImage("cardesign_tab_icon_" + index + "_down");
    }

    /// <summary>
    /// Write-only: setting it swaps the button sprite and shows exactly one of the two icons, the
    /// "_down" icon when active and the plain icon otherwise.
    /// </summary>
    public bool IsActive
    {
        set {
            if (value)
            {
                imageButton.Sprite = spriteActive;
                imageIconDown.Enabled = true;
                imageIcon.Enabled = false;
            }
            else
            {
                imageButton.Sprite = spriteDefault;
                imageIcon.Enabled = true;
                imageIconDown.Enabled = false;
            }
        }
    }

    public CarPart CarPart
    {
        get { return carPart; }
    }
}

/// <summary>
/// Template for the rows of the "rect_cardesign_stuff_repo" scroll box; the listed element ids are
/// the base names each row's elements are looked up by, with the row index appended.
/// </summary>
public class CarDesignItemPrototype : GUIScrolledItemPrototype
{
    public const string ID_IMAGE_ICON = "cardesign_icon";
    public const string ID_IMAGE_BUTTON_COINS = "cardesign_bt_coin";
    public const string ID_IMAGE_BUTTON_SCREWS = "cardesign_bt_screw";
    public const string ID_IMAGE_ICON_LEVEL = "cardesign_level_icon";
    public const string ID_IMAGE_EQUIPPED = "cardesign_equipped";
    public const string ID_IMAGE_EQUIP = "cardesign_equip";
    public const string ID_IMAGE_SEPARATOR = "cardesign_pasek";
    public const string ID_TEXT_COINS = "cardesign_coincnt";
    public const string ID_TEXT_SCREWS = "cardesign_screwcnt";
    public const string ID_TEXT_LEVEL = "cardesign_level_cnt";
    public const string ID_TEXT_LOCKED = "cardesign_locked";

    public CarDesignItemPrototype(GUIPreset preset) : base(
        GUIScrollBoxType.Vertical,
        preset,
        "rect_cardesign_stuff_repo",
        new string[]
        {
            ID_IMAGE_ICON, 
            ID_IMAGE_BUTTON_COINS,
            ID_IMAGE_BUTTON_SCREWS,
            ID_IMAGE_ICON_LEVEL,
            ID_IMAGE_EQUIPPED,
            ID_IMAGE_EQUIP,
            ID_IMAGE_SEPARATOR,
            ID_TEXT_COINS,
            ID_TEXT_SCREWS,
            ID_TEXT_LEVEL,
            ID_TEXT_LOCKED
        })
    {
    }

    protected override void UpdateInitPositionAndOffset()
    {
        // Places the first row halfway between initRect.y and boundingRect.y minus its height.
        // Example: initRect.y 100, boundingRect.y 500, height 300 gives 100 + (500 - 100 - 300) *
        // 0.5 = 150.
        initPosition.y = initRect.y + (boundingRect.y - initRect.y - boundingRect.height) * 0.5f;
        // With the same numbers, 500 - 150 - 300 gives an offset of 50, equal to the half gap used
        // above.
        offset.y = boundingRect.y - initPosition.y - boundingRect.height;
    }

    protected override GUIScrolledItem CreateNewItem()
    {
        return new CarDesignItem(initRect);
    }
}

/// <summary>
/// One row of the part list; its visible state is recomputed from the profile and the car setup on
/// every Update.
/// </summary>
public class CarDesignItem : GUIScrolledItem
{    
    public IGUIImage imageIcon;
    public IGUIImage imageButtonCoins;
    public IGUIImage imageButtonScrews;
    public IGUIImage imageIconLevel;
    public IGUIImage imageEquipped;
    public IGUIImage imageEquip;
    public IGUIImage imageSeparator;
    public IGUITextField textCoins;
    public IGUITextField textScrews;
    public IGUITextField textLevel;
    public IGUITextField textLocked;


    /// <summary>
    /// True only when the row's part is owned by the player; IconPushed ignores taps while it is
    /// false.
    /// </summary>
    bool unlocked;
    CarPartInfo carPartInfo;
    /// <summary>
    /// The variant number of this part, used both in the sprite name and in every callback;
    /// ResetTab passes the row index here.
    /// </summary>
    int carPartNumber;

    public CarDesignItem(GUIRect initRect) : base(initRect)
    {
    }

    public void Init(GUIScriptCarDesign parent, int index, CarSetup carSetup, CarPartInfo carPartInfo, int carPartNumber)
    {
        base.Init(parent, index);
        this.carPartInfo = carPartInfo;
        this.carPartNumber = carPartNumber;

        // Element keys are the prototype id plus the row index, so row 2's icon is
        // "cardesign_icon2".
        imageIcon = items[CarDesignItemPrototype.ID_IMAGE_ICON + index] as IGUIImage;
        imageButtonCoins = items[CarDesignItemPrototype.ID_IMAGE_BUTTON_COINS + index] as IGUIImage;
        imageButtonScrews = items[CarDesignItemPrototype.ID_IMAGE_BUTTON_SCREWS + index] as IGUIImage;
        imageIconLevel = items[CarDesignItemPrototype.ID_IMAGE_ICON_LEVEL + index] as IGUIImage;
        imageEquipped = items[CarDesignItemPrototype.ID_IMAGE_EQUIPPED + index] as IGUIImage;
        imageEquip = items[CarDesignItemPrototype.ID_IMAGE_EQUIP + index] as IGUIImage;
        imageSeparator = items[CarDesignItemPrototype.ID_IMAGE_SEPARATOR + index] as IGUIImage;
        textCoins = items[CarDesignItemPrototype.ID_TEXT_COINS + index] as IGUITextField;
        textScrews = items[CarDesignItemPrototype.ID_TEXT_SCREWS + index] as IGUITextField;
        textLevel = items[CarDesignItemPrototype.ID_TEXT_LEVEL + index] as IGUITextField;
        textLocked = items[CarDesignItemPrototype.ID_TEXT_LOCKED + index] as IGUITextField;
        
        // The equip icon and both price buttons get their handlers once here; Update only changes
        // what is shown, not these bindings.
        scrollBox.AddButtonCallback(imageEquip, IconPushed);
        scrollBox.AddButtonCallback(imageButtonCoins, CoinsPushed);
        scrollBox.AddButtonCallback(imageButtonScrews, ScrewsPushed);
        // Init ends with a full Update, so a new row is already in the correct locked, priced or
        // owned state.
        Update(carSetup);
    }

    /// <summary>
    /// Builds the sprite name from the part kind and variant number, for example Wheels with 3
    /// gives "wheels03". An unrecognised part is logged and yields an empty name.
    /// </summary>
    string GetSpriteName(CarPart carPart, int partNumber)
    {
        switch (carPart)
        {
            case CarPart.Material:
                return "body0" + partNumber.ToString();
            case CarPart.Wheels:
                return "wheels0" + partNumber.ToString();
            case CarPart.Front:
                return "front0" + partNumber.ToString();
            case CarPart.Middle:
                return "middle0" + partNumber.ToString();
            case CarPart.Back:
                return "back0" + partNumber.ToString();
            default:
                Debug.Log("CarDesignItem.GetSpriteName: unknown car part type: " + carPart);
                return string.Empty;
        }
    }

    public void Update(CarSetup carSetup)
    {
        unlocked = false;
        // The parent is assumed to be the GUIScriptCarDesign passed to Init; the current car and
        // part are read from it rather than stored in the row.
        GUIScriptCarDesign script = (GUIScriptCarDesign)parent;

        // Part sprites live in a per-car preset, for example car 3 uses "car_03"; a missing preset
        // or sprite is only logged and the old icon is left in place.
        GUIPreset preset = script.Preset.Manager.GetPreset("car_0" + script.CurrentCarNumber);
        if (preset != null)
        {
            IGUISprite sprite = preset.GetSprite(GetSpriteName(script.CurrentCarPart, carPartNumber));
            if (sprite != null)
            {
                imageIcon.Sprite = sprite;
            }
            else
            {
                Debug.Log("CarDesignItem.Update: can't find sprite: " + GetSpriteName(script.CurrentCarPart, carPartNumber));
            }
        }
        else
        {
            Debug.Log("CarDesignItem.Update: can't find preset: car_0" + script.CurrentCarNumber);
        }
        
        imageIcon.FullyEnabled = true;
        imageSeparator.FullyEnabled = true;

        // A lock on the whole part entry via its lockID overrides everything else: only the locked
        // text remains with the icon and separator.
        bool isLocked = PlayerProfile.Current.IsLocked(carPartInfo.lockID);

        if (isLocked)
        {
            textLocked.FullyEnabled = true;
            imageButtonCoins.FullyEnabled = false;
            imageButtonScrews.FullyEnabled = false;
            imageIconLevel.FullyEnabled = false;
            imageEquipped.FullyEnabled = false;
            imageEquip.FullyEnabled = false;
            textCoins.FullyEnabled = false;
            textScrews.FullyEnabled = false;
            textLevel.FullyEnabled = false;
        }
        else
        {
            textLocked.FullyEnabled = false;

            // Variant 0 is never treated as locked, so IsPartLocked is only asked for variants 1
            // and up.
            bool isPartLocked = carPartNumber == 0 ? false : carSetup.IsPartLocked(script.CurrentCarPart, carPartNumber);

            if (!isPartLocked)
            {
                // Car part has been unlocked by the player
                bool isCarPartActive = carSetup.IsCarPartActive(script.CurrentCarPart, carPartNumber);

                imageButtonCoins.FullyEnabled = false;
                imageButtonScrews.FullyEnabled = false;
                imageIconLevel.FullyEnabled = false;
                // Exactly one of equipped and equip is shown, depending on whether this variant is
                // the active one on the car.
                imageEquipped.FullyEnabled = isCarPartActive;
                imageEquip.FullyEnabled = !isCarPartActive;
                textCoins.FullyEnabled = false;
                textScrews.FullyEnabled = false;
                textLevel.FullyEnabled = false;
                unlocked = true;
            }
            else
            {
                // Coins button should be always active
                bool isMinLevelReached = PlayerProfile.Current.Level >= carPartInfo.minLevel;
                textCoins.Text = carPartInfo.cashPrice.ToString();
                textScrews.Text = carPartInfo.screwsPrice.ToString();
                textLevel.Text = carPartInfo.minLevel.ToString();
                imageButtonCoins.FullyEnabled = true;
                // Until the player's level reaches minLevel the screw price is replaced by the
                // required level; for example with minLevel 5 a level 4 player sees the level 5
                // badge and the coin price only.
                imageButtonScrews.FullyEnabled = isMinLevelReached;
                imageIconLevel.FullyEnabled = !isMinLevelReached;
                imageEquipped.FullyEnabled = false;
                imageEquip.FullyEnabled = false;
                textCoins.FullyEnabled = true;
                textScrews.FullyEnabled = isMinLevelReached;
                textLevel.FullyEnabled = !isMinLevelReached;
            }
        }
    }

    /// <summary>
    /// Only owned rows forward a tap; locked or unpurchased rows ignore it.
    /// </summary>
    void IconPushed(GUIButton sender, MyTouch touch)
    {
        if (unlocked)
        {
            GUIScriptCarDesign script = (GUIScriptCarDesign)parent;
            if (script.selectCarPartCallback != null)
            {
                script.selectCarPartCallback(script.CurrentCarNumber, script.CurrentCarPart, carPartNumber);
            }
        }
    }

    /// <summary>
    /// No state check is made here; Update decides whether the coin button is shown at all.
    /// </summary>
    void CoinsPushed(GUIButton sender, MyTouch touch)
    {
        GUIScriptCarDesign script = (GUIScriptCarDesign)parent;
        if (script.unlockWithCoinsCallback != null)
        {
            script.unlockWithCoinsCallback(script.CurrentCarNumber, script.CurrentCarPart, carPartNumber);
        }
    }

    void ScrewsPushed(GUIButton sender, MyTouch touch)
    {
        GUIScriptCarDesign script = (GUIScriptCarDesign)parent;
        if (script.unlockWithScrewsCallback != null)
        {
            script.unlockWithScrewsCallback(script.CurrentCarNumber, script.CurrentCarPart, carPartNumber);
        }
    }
}

/// <summary>
/// Screen script that holds the part tabs and the scroll box of rows and remembers which car and
/// part they currently describe.
/// </summary>
public class GUIScriptCarDesign : GUIScript
{
    /// <summary>
    /// Starts at -1 so the first SetActiveTab always sees a change and builds the rows.
    /// </summary>
    private int currentCarNumber = -1;
    private CarPart currentCarPart = CarPart.Material;
    private List<CarDesignTabButton> tabButtons = new List<CarDesignTabButton>();
    private List<CarDesignItem> items = new List<CarDesignItem>();
    private CarDesignItemPrototype itemPrototype;
    private IGUIScrollBox scrollBox;
    /// <summary>
    /// Set by the owner of this screen; each receives car number, part and variant number from a
    /// row.
    /// </summary>
    public CarDesignCallback selectCarPartCallback;
    public CarDesignCallback unlockWithCoinsCallback;
    public CarDesignCallback unlockWithScrewsCallback;
    
    public override void Init(GUIPresetManager manager, GUIPreset preset)
    {
        base.Init(manager, preset);
        // Translations are applied before the tab buttons and prototype pick up their elements.
        preset.UpdateTranslates();

        // Tab indices 1 to 5 tie each CarPart to its numbered preset elements.
        tabButtons.Add(new CarDesignTabButton(preset, CarPart.Material, 1));
        tabButtons.Add(new CarDesignTabButton(preset, CarPart.Wheels, 2));
        tabButtons.Add(new CarDesignTabButton(preset, CarPart.Front, 3));
        tabButtons.Add(new CarDesignTabButton(preset, CarPart.Middle, 4));
        tabButtons.Add(new CarDesignTabButton(preset, CarPart.Back, 5));

        itemPrototype = new CarDesignItemPrototype(preset);
        scrollBox = preset.GetScrollBox("rect_cardesign_stuff_repo");
    }
    
    public void SetActiveTab(CarSetup carSetup, CarPart carPart)
    {
        // Compared before the fields below are overwritten; switching car or part rebuilds the
        // list, while the same car and part only refreshes the rows.
        bool needResetTab = carSetup.CarNumber != currentCarNumber || carPart != currentCarPart;

        foreach (CarDesignTabButton tabButton in tabButtons)
        {
            tabButton.IsActive = tabButton.CarPart == carPart;
        }
        // The new car and part are stored before ResetTab or UpdateTab, because both and the rows
        // read them through the public properties.
        currentCarNumber = carSetup.CarNumber;
        currentCarPart = carPart;

        if (needResetTab)
        {
            ResetTab(carSetup);
        }
        else
        {
            UpdateTab(carSetup);
        }
    }

    public void ResetTab(CarSetup carSetup)
    {
        // Old rows are removed from both the scroll box and the local list so UpdateTab never
        // touches stale rows.
        scrollBox.Clear(true);
        items.Clear();

        CarPartInfo[] carPartsInfo = GameManager.Data.GetCarPartsInfo(currentCarNumber, currentCarPart);

        for (int i = 0; i < carPartsInfo.Length; ++i)
        {
            // One row per CarPartInfo entry; an empty array leaves the list empty.
            CarDesignItem item = itemPrototype.CreateItem(i) as CarDesignItem;
            // The row joins the scroll box before Init, which registers its button callbacks
            // through scrollBox.
            item.AddToScrollBox(scrollBox);
            item.Init(this, i, carSetup, carPartsInfo[i], i);
            items.Add(item);
        }
        // Refreshes the scroll box once after all rows are added.
        scrollBox.Update();
    }

    /// <summary>
    /// Re-runs Update on the existing rows without changing their number or order.
    /// </summary>
    public void UpdateTab(CarSetup carSetup)
    {
        foreach (CarDesignItem item in items)
        {
            item.Update(carSetup);
        }
    }

    public int CurrentCarNumber
    {
        get { return currentCarNumber; }
    }

    public CarPart CurrentCarPart
    {
        get { return currentCarPart; }
    }
}
