/*
 * Keeps a small list of equipped items, capped by maxInventorySize, and toggles their in-hand
 * objects so one is visible at a time. availableItems holds the item objects already placed,
 * hidden, in the hand, and findAvailableItemWithName picks one by name. addItemToInventory appends
 * an item and shows it only when nothing is currently shown. removeItemFromInventory hides the
 * named item, then shows whichever item is now first or marks the hand empty, with the private
 * itemCurrentlyActive flag tying the two together.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterInventory : MonoBehaviour
{

    //Max InventorySize
    [SerializeField] private int maxInventorySize = 2;

    // Particular Item Object in the Hand that is currently shown
    [SerializeField] private int activeItem;
    private bool itemCurrentlyActive = false;


    // Necessary to get all available items which are hidden in our hand
    [SerializeField] public ArrayItem[] availableItems;


    // Holds current equipped items
    [SerializeField] public List<ArrayItem> inventorySlots;
    
    // Start is called before the first frame update
    void Awake()
    {
        // Runs before any Start and replaces whatever list the Inspector serialized, so the
        // inventory starts empty.
        inventorySlots = new List<ArrayItem>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    public bool hasItemEqupped() {
        if(inventorySlots.Count > 0)
        {
            return true;
        }

        return false;
    }

    public GameObject getLastItemEquipped() {

        if (hasItemEqupped() == true){
            // Returns the item object of the most recently added slot, not the ArrayItem itself,
            // and null when nothing is equipped.
            return inventorySlots[inventorySlots.Count-1].itemObj;
        }

        return null;
    }

    public ArrayItem getFirstItemEquipped()
    {

        if (hasItemEqupped() == true) {
            return inventorySlots[0];
        }
        return null;
    }


    public ArrayItem findAvailableItemWithName(string name)
    {
        // A linear search that returns the first entry whose name matches exactly, or null if none
        // does.
        for (int i = 0; i < availableItems.Length;i++)
        {
            if (availableItems[i].name == name) {
                return availableItems[i];
            }
        }
        return null;
    }

    public void addItemToInventory(ArrayItem item) {
        Debug.Log(item.name);
        Debug.Log(inventorySlots.Count < maxInventorySize);
        //See if we are able to get the Item
        if (inventorySlots.Count < maxInventorySize) {
     
                inventorySlots.Add(item);

                // Only an item added while nothing is shown becomes visible; with the default size
                // of 2, a second item is stored but stays hidden here.
                if(itemCurrentlyActive == false)
                {
                    itemCurrentlyActive = true;
                    // Set active Item
                    activeItem = inventorySlots.Count - 1;

                    // Show Item in game
                    inventorySlots[activeItem].itemObj.SetActive(true);
                    if ( item.additionalObj != false ) {
                        inventorySlots[activeItem].additionalObj.SetActive(true);
                    }
                    
                }

        }
    }


   

    public bool hasEnoughSize() {
        return inventorySlots.Count < maxInventorySize;
    }

    public bool removeItemFromInventory(string name) {
        for (int i=0; i< inventorySlots.Count; i++)
        {
            if (inventorySlots[i].name == name) {

                ArrayItem item = inventorySlots[i];
                item.itemObj.SetActive(false);
                if (item.additionalObj != false)
                {
                    item.additionalObj.SetActive(false);
                }
                inventorySlots.RemoveAt(i);

                // The new front slot becomes the shown item: slots [A, B] with A shown, removing A
                // leaves [B] and activates B.
                ArrayItem tmpItem = getFirstItemEquipped();
                if (tmpItem == null)
                {
                    itemCurrentlyActive = false;
                }
                else
                {
                    tmpItem.itemObj.SetActive(true);
                    if (tmpItem.additionalObj != false)
                    {
                        tmpItem.additionalObj.SetActive(true);
                    }
                }
            }
        }
        return false;
    }
}
