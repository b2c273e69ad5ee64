/*
 * Builds an itemised estimate inside listMaterial: material rows from grouped cut controls, an
 * editable cutting-fee row, a data-design row derived from it, and a shipping row priced by weight
 * tiers. Each Add method appends one EstimateListItem and returns that row's cost, or its cost and
 * weight, for the caller to total. The shown total lives in m_TotalValues and is displayed through
 * SetTotalValueText. Editing the cutting-fee quantity fires item_UnitPriceChanged, which
 * recomputes the design hours and re-sums every row. Add_CuttingFee must run before
 * AddDataConversionFee, or the design row gets zero hours.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace caDiy3D
{
  /*
   * 見積もり表示コントロール.
   */
  public partial class EstimateList : UserControl
  {
    public class TotalValue
    {
      public float Cost { get; set; }
      public float Weight { get; set; }

      public string CostText { get { return Cost.ToString(); } }
      /// <summary>
      /// Divides by 1000 and rounds to one decimal; for example, Weight 2345 shows as 2.3.
      /// </summary>
      public string WeightText { get { return Math.Round(Weight / 1000f, 1).ToString(); } }
    }

    TotalValue m_TotalValues { get; set; }

    public string CostText
    {
      set
      {
        // The value must be numeric text, or float.Parse throws. The getter returns the label plus
        // the formatted amount, not the raw number.
        this.textBlockTotalCost.Text = Properties.Resources.EstimateListTotalCost + string.Format(CultureResources.JapanCulture, "{0:C}", float.Parse(value));
      }

      get
      {
        return textBlockTotalCost.Text;
      }
    }

    private readonly string CUTING_FEE_NAME = "CuttingFee";
    private readonly string CONVERSION_FEE_NAME = "ConversionFee";
    /// <summary>
    /// Used by GetDataConversionTime to turn the cutting-fee quantity into design hours.
    /// </summary>
    private readonly float CUTTING_CONVERSION_MINITS = 4.0f;
    private readonly float CONVERSION_UNIT_PRICE = 1000;

    // コンストラクタ.
    public EstimateList()
    {
      this.InitializeComponent();
      
      // This must be created before SetTotalValueText, which writes into it.
      m_TotalValues = new TotalValue { Cost = 0, Weight = 0 };
      SetTotalValueText(m_TotalValues);       // コストと重さの初期設定
    }

    /*
     * 表示をすべてクリアする.
     */
    public void Clear()
    {
      // Only the rows are removed; m_TotalValues keeps its last cost and weight.
      this.listMaterial.Children.Clear();
    }

    /*
     * コストリストに要素を追加する.
     */
    public TotalValue Add(List<CutBaseControl> cutBaseControlList)
    {
      // Num counts cut bases, weight sums every part's weight, and the type text comes from the
      // first part whose comment is non-empty.
      string typeText = "";
      float num = 0;
      float weight = 0;
      foreach (CutBaseControl cutBaseControl in cutBaseControlList)
      {
        foreach (CutPartsControl cutParts in cutBaseControl.PartsList)
        {
          if (typeText == "")
          {
            typeText = cutParts.Object.CommentText;
          }
          weight += cutParts.Object.Weight;
        }
        num++;
      }
      // The unit price comes from the first element, so an empty list throws here. Three cut bases
      // give Num 3.
      EstimateListItem item = new EstimateListItem { TypeText = typeText, Num = num, UnitPrice = cutBaseControlList[0].UnitPrice };
      item.AdjustControlWidth(this.gridHeadder);
      this.listMaterial.Children.Add(item);

      // This holds only this row's cost and weight, not the running total.
      return new TotalValue { Cost = item.Cost, Weight = weight };
    }

    /*
     * コストリストに要素を追加する（配線費は連想配列にないので、直接追加する）.
     */
    public float Add_CuttingFee(string type, float price, float num)
    {
      // The Name lets GetDataConversionTime and item_UnitPriceChanged find this row. Its quantity
      // is shown in an editable text box instead of the label.
      EstimateListItem item = new EstimateListItem { Name = CUTING_FEE_NAME, TypeText = type, UnitPrice = price, EditableNum = num };
      item.textBoxNumber.Visibility = Visibility.Visible;
      item.labelNum.Visibility = Visibility.Collapsed;
      item.AdjustControlWidth(this.gridHeadder);
      item.NumberChanged += item_UnitPriceChanged;

      this.listMaterial.Children.Add(item);

      return item.Cost;
    }


    /*
     * コストリストにデータ設計料（配線費から、計算して出す）を追加する.
     */
    public float AddDataConversionFee()
    {
      float num = GetDataConversionTime();     // 配線費から設計料の時間を算出

      EstimateListItem item = new EstimateListItem
      {
        Name = CONVERSION_FEE_NAME,
        TypeText = Properties.Resources.EstimateList_DataDesign,
        UnitPrice = CONVERSION_UNIT_PRICE,
        Num = num,
      };

      // The label shows the quantity as hours with a suffix, instead of a bare count.
      item.labelNum.Content = num.ToString() + Properties.Resources.EstimateList_Time;
      this.listMaterial.Children.Add(item);

      return item.Cost;
    }


    public float GetDataConversionTime()
    {
      float num = 0;
      foreach (EstimateListItem item in listMaterial.Children)
      {
        if (item.Name == CUTING_FEE_NAME)
        {
          num = item.EditableNum;
          break;
        }
      }

      // Only the first cutting-fee row counts. For example, 45 gives 45*4/60 = 3.0, and 50 gives
      // 3.333, which rounds to 3.3.
      return (float)Math.Round(num * CUTTING_CONVERSION_MINITS / 60, 1);
    }


    /*
     * コストリストに送料を追加する.
     */
    public float Add_ShippingFee(float weight)
    {
      EstimateListItem item = new EstimateListItem { };

      item.TypeText = Properties.Resources.EstimateListShippingCost;
      // The label uses thousandths rounded away from zero, while the fee uses the unscaled weight.
      double weight_tmp = Math.Round(weight / 1000.0f, 1, MidpointRounding.AwayFromZero);
      float shippingFee = CalculateShippingFee(Math.Round(weight, 1, MidpointRounding.AwayFromZero));
      item.UnitPrice = shippingFee;
      item.Num = 1;
      item.labelCost.Content = string.Format(CultureResources.JapanCulture, "{0:C}", shippingFee);
      item.labelNum.Content = weight_tmp.ToString() + "kg";
      item.AdjustControlWidth(this.gridHeadder);
      // The unit price is hidden because Num is 1 and the cost equals the fee.
      item.labelUnitPrice.Visibility = Visibility.Hidden;

      this.listMaterial.Children.Add(item);

      return shippingFee;
    }

    /*
     * 重さから送料を算出する.
     */
    public float CalculateShippingFee(double weight)
    {
      float shippingFee;

      // Zero or negative weight costs nothing.
      if (weight <= 0)
      {
        shippingFee = 0;
      }
      else if (weight <= 10000)
      {
        shippingFee = 1220;
      }
      else if (weight <= 20000)
      {
        shippingFee = 1600;
      }
      else if (weight <= 30000)
      {
        shippingFee = 1780;
      }
      else
      {
        // Each full 30000 adds 1780, and the remainder recurses. For example, 45000 gives 1780 +
        // 1600 = 3380, and 60000 gives 1780 + 1780 = 3560.
        shippingFee = 1780;
        weight -= 30000;

        shippingFee += CalculateShippingFee(weight);
      }

      return shippingFee;
    }

    /*
     * コストリストに並んでいるコントロールの、加工費入力値が変更されたら、足し上げて、
     * 総合計に加える.
     */
    void item_UnitPriceChanged(object sender, EventArgs e)
    {
      // Each row's cost is truncated to an int before summing, so 1220.7 adds 1220.
      int totalCost = 0;
      float unitPrice = GetDataConversionTime();
      foreach( var item in this.listMaterial.Children)
      {
        EstimateListItem listItem = item as EstimateListItem;
        if (listItem != null)
        {
          if (listItem.Name == CONVERSION_FEE_NAME)
          {
            // The design row is updated before its Cost is read, so the total includes the new
            // hours.
            listItem.Num = unitPrice;       // データ設計料だけは配線費を参照し値を更新する
            listItem.labelNum.Content = unitPrice.ToString() + Properties.Resources.EstimateList_Time;
          }

          totalCost += (int)listItem.Cost;  // それぞれの料金を足していく
        }
      }

      // 合計から計算する
      m_TotalValues.Cost = totalCost;
      // Only Cost is replaced; the weight stays as it was last set.
      SetTotalValueText(m_TotalValues);
    }

    /*
     * 項目部分のサイズが変えられた時に、日本語の幅に合わせて項目の幅を調整する.
     */
    void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      foreach (UIElement value in this.listMaterial.Children)
      {
        EstimateListItem item = value as EstimateListItem;
        if (item != null)
        {
          // Keeps every row's columns aligned with the resized header.
          item.AdjustControlWidth(this.gridHeadder);
        }
      }
    }

    /*
     * スクリーン座標取得.
     */
    public Point GetLocation()
    {
      // 倍率を取得.
      Point dpi = _2xUtility.GetDpiScaleFactor(this);

      Point location = this.PointToScreen(new Point(0, 0));

      // PointToScreen gives device pixels, and dividing by the scale gives device-independent
      // units. For example, 300 at scale 1.5 becomes 200.
      location.X /= dpi.X;
      location.Y /= dpi.Y;

      return location;
    }

    /*
     * 見積もっている総コストと総重量を設定する.
     */
    public void SetTotalValueText(TotalValue totalValue)
    {
      // Fields are copied, so the caller's object stays separate from m_TotalValues. CostText then
      // reparses Cost's text for display.
      m_TotalValues.Cost = totalValue.Cost;
      m_TotalValues.Weight = totalValue.Weight;
      CostText = m_TotalValues.CostText;
    }
  }
}
