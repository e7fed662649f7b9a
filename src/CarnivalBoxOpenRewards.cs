/*
 * Shows a reward panel with three fixed entries, each an item image and its amount as text.
 * Populate needs three non-null entries.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CarnivalBoxOpenRewards : MonoBehaviour
{
    public Image image1;
    public TextMeshProUGUI text1;
    public Image image2;
    public TextMeshProUGUI text2;
    public Image image3;
    public TextMeshProUGUI text3;

    public void Populate(RewardItemDatabaseEntry item1, int amount1, RewardItemDatabaseEntry item2, int amount2, RewardItemDatabaseEntry item3, int amount3)
    {
        // All six elements are switched on first, so a panel that had entries hidden shows all
        // three again.
        image1.gameObject.SetActive(true);
        text1.gameObject.SetActive(true);
        image2.gameObject.SetActive(true);
        text2.gameObject.SetActive(true);
        image3.gameObject.SetActive(true);
        text3.gameObject.SetActive(true);
        
        image1.sprite = item1.imageReward;
        text1.text = amount1.ToString();
        image2.sprite = item2.imageReward;
        text2.text = amount2.ToString();
        image3.sprite = item3.imageReward;
        text3.text = amount3.ToString();
    }
}
