/*
 * Pairs a representative item of a duplicate group with its count; both values are fixed at
 * construction.
 */
namespace caDiy3D
{
    /// <summary>
    /// 重複したグループの代表要素とその個数
    /// </summary>
    public class DuplicateSummary<TModel, TCount>
    {
        public TModel model { get; private set; }
        public TCount duplicationCount { get; private set; }

        public DuplicateSummary(TModel model, TCount count)
        {
            this.model = model;
            duplicationCount = count;
        }
    }
}
