using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collection of Job packs that user can select and play
/// </summary>
public class GUIScriptSelectPack : GUIScript
{
    /// <summary>
    /// Prototype for prefab item creation
    /// </summary>
    private SelectPackItemPrototype itemPrototype;
    /// <summary>
    /// Scroll used with the whole list
    /// </summary>
    private IGUIScrollBox scrollBox;
    /// <summary>
    /// <see cref="GUIScrollLocker"/>
    /// </summary>
    private GUIScrollLocker scrollLocker;
    /// <summary>
    /// List of all select pack item views in the scroll box
    /// </summary>
    private List<SelectPackItem> items = new List<SelectPackItem>();
    /// <summary>
    /// Callback to be called when pack is selected
    /// </summary>
    public SelectPackCallback selectPackCallback;

    /// <summary>
    /// Initializes script
    /// </summary>
    /// <param name="manager">Root manager</param>
    /// <param name="preset">GUI Preset with needed items to control</param>
    public override void Init(GUIPresetManager manager, GUIPreset preset)
    {
        base.Init(manager, preset);

        // The prototype is built first because the scroll locker below needs its lock position.
        itemPrototype = new SelectPackItemPrototype(preset);
        scrollBox = preset.GetScrollBox("rect_scroll_bg");
        scrollLocker = new GUIScrollLocker(preset, scrollBox, itemPrototype.ScrollLockPosition, 0.05f);
        // The locker observes scroll moves so the list snaps to an item after a drag.
        scrollBox.ScrollObserver = scrollLocker;

        IGUIImage image = preset.GetImage("m_pack_icon_01");
        // The right margin lets the last pack scroll as far as the first icon's right edge sits
        // from the screen edge.
        scrollBox.RangeMargin = new Vector2(preset.Parent.ProfileManager.ScreenWidth - image.ScreenRect.xMax, 0f);
    }

    /// <summary>
    /// Initializes packs list
    /// </summary>
    public void InitPacks()
    {
        // удаляем старое
        scrollLocker.Clear();
        // Views, locker entries and items are all cleared together so a second call does not
        // duplicate packs.
        scrollBox.Clear(true);
        items.Clear();
        int totalStarsCount = 0;
        JobsPack[] packs = GameManager.Data.jobsPacks;
        for (int i = 0; i < packs.Length; i++)
        {
            // создаем представления для пака
            SelectPackItem item = itemPrototype.CreateItem(i) as SelectPackItem;
            item.AddToScrollBox(scrollBox);
            // инициализируем представление
            item.Init(this, i, preset);
            items.Add(item);
            // добавлем в локер для соответствующего скроллинга
            scrollLocker.AddItem(item.imageBackground);
            // Each job can earn at most three stars, so a pack of 10 jobs adds 30 to the total.
            totalStarsCount += packs[i].JobsCount * 3;
        }
        // The scroll box must recompute its layout before item positions are read below.
        scrollBox.Update();
        if (GUISelectJob.selectedJobsPackIndex != -1)
        {
            // Scrolls so the remembered pack lines up with the first item's start position; the
            // index must be within the packs just created.
            scrollBox.Scroll = new Vector2(items[GUISelectJob.selectedJobsPackIndex].imageBackground.ScreenRect.x - itemPrototype.InitPosition.x, 0f);
            scrollLocker.LockScroll();
        }
        preset.SetText("m_pack01_star_info", StarsCount.ToString() + "/" + totalStarsCount);
    }
    /// <summary>
    /// Update script
    /// </summary>
    public void Update()
    {
        // The total is computed once and passed to every item rather than summed per item.
        int starsCount = StarsCount;
        foreach (SelectPackItem item in items)
        {
            item.Update(starsCount);
        }
    }

    /// <summary>
    /// Count of stars in all packs
    /// </summary>
    private int StarsCount
    {
        get
        {
            int count = 0;
            foreach (SelectPackItem item in items)
            {
                count += item.StarsCount;
            }
            return count;
        }
    }
}
