namespace HslAppModule
{
    public partial class HslAxAttrItems
    {
        /// <summary>The item with the given name; null when there is none.</summary>
        public HslAxAttrItem GetData(string attrItemName)
        {
            int count = GetCount();
            for (int i = 0; i < count; i++)
            {
                HslAxAttrItem item = GetData(i);
                if (item != null && item.GetName() == attrItemName)
                    return item;
            }
            return null;
        }
    }
}
