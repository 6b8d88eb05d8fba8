/*
 * Names split at the underscore into a sort field and asc or desc; values run from 1 to 8.
 */
namespace TaoBaoAPI
{
    /// <summary>
    /// 淘宝客商品排序方式：数值为页面 sort 参数，名称为传给接口的排序
    /// </summary>
    public enum TaobaoSortEnum
    {
        commissionNum_desc = 1,
        price_asc = 2,
        price_desc = 3,
        credit_desc = 4,
        delistTime_desc = 5,
        commissionRate_desc = 6,
        commissionVolume_desc = 7,
        delistTime_asc = 8
    }
}
