/*
 * Shows the material totals table: one CutAggregateListItem row per material, screw or cutting
 * fee, plus the grand total cost and weight. The Add methods only append rows and return that
 * row's cost and weight; the totals change only through SetTotalValueText. When a row's unit price
 * is edited, the new price is copied to the cut materials linked to that row. The totals are then
 * summed again over all rows and UnitPriceChanged is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace caDiy3D
{
  /*
   * 木取りの材料集計（品名・サイズ・単価・数量・小計・重量）表示コントロール.
   */
  public partial class CutAggregateList : UserControl
  {
    public class TotalValue
    {
      public float Cost { get; set; }
      public float Weight { get; set; }

      public string CostText { get { return Cost.ToString(); } }
      // グラムをキログラム（小数 1 桁）に
      public string WeightText { get { return Math.Round(Weight / 1000f, 1).ToString(); } }
    }

    TotalValue m_TotalValues = new TotalValue();

    /*
     * 単価が変えられた（図面の変更として知らせる）.
     */
    public event EventHandler<EventArgs> UnitPriceChanged;

    /*
     * 総額. 設定する値は float.Parse できる文字列で、円表記で表示する.
     */
    public string CostText
    {
      set
      {
        // The value is parsed with float.Parse in the current culture and shown as currency in
        // JapanCulture after the grand-total label. The getter returns this whole displayed text,
        // not the number.
        this.textBlockTotalCost.Text = Properties.Resources.CutAggregateListGrandTotal + string.Format(CultureResources.JapanCulture, "{0:C}", float.Parse(value));
      }
      get
      {
        return textBlockTotalCost.Text;
      }
    }

    /*
     * 総重量. 設定する値は kg の数値文字列.
     */
    public string WeightText
    {
      set
      {
        this.textBlockTotalWeight.Text = value + "kg";
      }
      get
      {
        return textBlockTotalWeight.Text;
      }
    }

    // コンストラクタ.
    public CutAggregateList()
    {
      this.InitializeComponent();
      SetTotalValueText(m_TotalValues);
    }

    // コピーコンストラクタ（印刷用）. 行は複製し、列幅と合計をそろえる.
    public CutAggregateList(CutAggregateList copy)
    {
      this.InitializeComponent();
      foreach (var child in copy.listMaterial.Children)
      {
        CutAggregateListItem item = child as CutAggregateListItem;
        if (item != null)
        {
          this.listMaterial.Children.Add(new CutAggregateListItem(item));
        }
      }
      for (int i = 0; i < gridHeadder.ColumnDefinitions.Count; i++)
      {
        gridHeadder.ColumnDefinitions[i].Width = copy.gridHeadder.ColumnDefinitions[i].Width;
      }
      SetTotalValueText(copy.m_TotalValues);
      // Called directly with null arguments to fit the copied rows to the copied header widths.
      TextBlock_SizeChanged(this, null);
    }

    /*
     * 表示をすべてクリアする.
     */
    public void Clear()
    {
      // Only the rows are removed; the totals text keeps its last values.
      this.listMaterial.Children.Clear();
    }

    /*
     * 材料の行を追加する（木取りしない部材. count は組数）.
     */
    public TotalValue Add(string typeText, string sizeText, float unitWeight, float unitPrice, float count)
    {
      CutAggregateListItem item = AddItem(typeText, sizeText, unitWeight, unitPrice, count);
      return new TotalValue { Cost = item.Cost, Weight = item.Weight };
    }

    /*
     * 木取りの材の行を追加する. 単価を変えると材（CutBaseControl）の単価も変える.
     */
    public TotalValue Add(string typeText, string sizeText, float unitWeight, float unitPrice, int count, List<CutBaseControl> cutBaseControlList)
    {
      CutAggregateListItem item = AddItem(typeText, sizeText, unitWeight, unitPrice, count);
      // The linked cut materials receive the row's unit price whenever it is edited.
      item.LinkParts.AddRange(cutBaseControlList);
      return new TotalValue { Cost = item.Cost, Weight = item.Weight };
    }

    /*
     * ねじ・釘の行を追加する（本数のみ. 単価・重量なし）.
     */
    public TotalValue Add_Screw(string typeText, string sizeText, int count)
    {
      CutAggregateListItem item = AddItem(typeText, sizeText, 0, 0, count);
      // Screws are added with price and weight 0 and with the price box hidden, so the row counts
      // only in quantity.
      item.textBoxUnitPrice.Visibility = Visibility.Hidden;
      return new TotalValue { Cost = item.Cost, Weight = item.Weight };
    }

    /*
     * プレカットの切断費の行を追加する（単価 × 切断回数）.
     */
    public void Add_ePreCutSystem(string typeText, int unitFee, int cutCount)
    {
      AddItem(typeText, "", 0, unitFee, cutCount);
    }

    private CutAggregateListItem AddItem(string typeText, string sizeText, float unitWeight, float unitPrice, float count)
    {
      CutAggregateListItem item = new CutAggregateListItem();
      item.TypeText = typeText;
      item.SizeText = sizeText;
      item.UnitPrice = unitPrice;
      // 重量の表示は数量から作るので、数量を先に
      item.Num = count;
      item.UnitWeight = unitWeight;
      // The quantity edit box is collapsed for every row added here.
      item.textBoxNumber.Visibility = Visibility.Collapsed;
      item.AdjustControlWidth(this.gridHeadder);
      // This subscription is what lets a price edit in any row update the totals.
      item.UnitPriceChanged += item_UnitPriceChanged;
      this.listMaterial.Children.Add(item);
      return item;
    }

    /*
     * 単価が変えられたら、その行の材の単価を変えて総計を出し直す.
     */
    void item_UnitPriceChanged(object sender, EventArgs e)
    {
      CutAggregateListItem changed = sender as CutAggregateListItem;
      if (changed != null)
      {
        foreach (CutBaseControl cutBase in changed.LinkParts)
        {
          cutBase.UnitPrice = changed.UnitPrice;
        }
      }

      // Totals are rebuilt from all rows rather than adjusted, so rows of every kind, fee rows
      // included, are counted.
      TotalValue total = new TotalValue();
      foreach (CutAggregateListItem item in this.listMaterial.Children.OfType<CutAggregateListItem>())
      {
        total.Cost += item.Cost;
        total.Weight += item.Weight;
      }
      SetTotalValueText(total);
      if (UnitPriceChanged != null) UnitPriceChanged(this, e);
    }

    /*
     * 見出しの幅が変わったら、行の幅を合わせる.
     */
    void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      foreach (CutAggregateListItem item in this.listMaterial.Children.OfType<CutAggregateListItem>())
      {
        item.AdjustControlWidth(this.gridHeadder);
      }
    }

    /*
     * 総コストと総重量を設定する.
     */
    public void SetTotalValueText(TotalValue totalValue)
    {
      // Values are copied into m_TotalValues instead of keeping the passed object. Later changes
      // to the argument therefore affect neither the shown totals nor what the copy constructor
      // reads.
      m_TotalValues.Cost = totalValue.Cost;
      m_TotalValues.Weight = totalValue.Weight;
      CostText = m_TotalValues.CostText;
      WeightText = m_TotalValues.WeightText;
    }
  }
}
