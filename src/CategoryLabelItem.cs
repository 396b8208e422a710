/*
 * Shows a featured category's name on an attached Text label, and throws in Awake if that label
 * was not assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.DataModels;

public class CategoryLabelItem : MonoBehaviour
{
    public Text categoryName;

    private void Awake()
    {
        if (categoryName == null)
        {
            throw new MissingComponentException("Category Name not attached!");
        }
    }

    public void SetCategoryInfo(FeaturedCategory featuredCategory)
    {
        categoryName.text = featuredCategory.name;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
