/*
 * Applies values typed into the move, size, rotation, chamfer and rounding text boxes to the
 * selected models, and aligns or evenly spaces the selection along Z or X from the layout menu.
 * Each text-box handler parses or receives its value, turns off balloon input mode, changes the
 * models in m_SelectedModels, redraws through RenderScene and reports the result in a balloon
 * through ExecuteEffect or m_Manipulator.Infomation. When the Animation setting is on, moves,
 * rotations and alignments are split into halving steps that are each rendered and together add up
 * to the full amount. The layout menu handler dispatches on the menu item's Tag and records an
 * undo step afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using caDiy3D;
using MahApps.Metro.Controls;
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using OpenTK;
using System.Windows.Interop;

namespace caDiy3D
{
  public partial class MainWindow
  {
    #region [マウス関連]

    /// <summary>
    /// 移動入力テキスト値からモデルを操作
    /// </summary>
    private void ExecuteTextBoxMoveEnter(bool effect, float rateX, float rateY, float rateZ)
    {
      // モデルが10mを超えるならダイアログ
      if (rateX >= 10000 || rateY >= 10000 || rateZ >= 10000)
      {
        // Any axis of 10000 or more raises an OK/Cancel warning. Cancel clears the balloon, leaves
        // input mode, resets measurement mode and redraws without moving anything.
        string strLong = caDiy3D.Properties.Resources.mainValueLarger10mMsg;
        if (CustomMessageBox.Show(this, strLong, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Warning)
                               == MessageBoxResult.Cancel)
        {
          // バルーン抹消       
          m_Balloon.DrawType = BalloonType.typeNone;
          m_Balloon.DrawRate = 0;

          // テキストボックス値入力モードをオフ
          m_Balloon.InputMode = false;

          // サイズ設定初期化
          InitMeasurementMode(false, false);

          RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
          return;
        }
        else
        {
          // The three rates are divided by 1000 only on this confirmed branch. When every axis is
          // under 10000, the rates are used exactly as passed.
          rateX /= 1000;
          rateY /= 1000;
          rateZ /= 1000;
        }
      }
      // テキストボックス値入力モードをオフ
      m_Balloon.InputMode = false;
      // Offset in manipulator axes, built from the typed rates less any distance already applied
      // by dragging.
      Vector3 vectorMove;

      // 前回の移動量を減算する
      if (m_ManipulatorOperation == 1)
      {
        // Operation 1 is the Z handle. The distance already moved with it (m_ManipulatorMoved) is
        // taken off, so it is not applied twice. For example, typing Z=50 after 20 was dragged
        // moves 30. Operations 2 and 3 do the same for Y and X.
        vectorMove = new Vector3(rateX, rateY, rateZ - m_ManipulatorMoved);
      }
      else if (m_ManipulatorOperation == 2)
      {
        vectorMove = new Vector3(rateX, rateY - m_ManipulatorMoved, rateZ);
      }
      else if (m_ManipulatorOperation == 3)
      {
        vectorMove = new Vector3(rateX - m_ManipulatorMoved, rateY, rateZ);
      }
      else
      {
        vectorMove = new Vector3(rateX, rateY, rateZ);
      }
      Matrix4 mat = new Matrix4();
      // The manipulator's orientation quaternion turns the local offset into a world-space offset,
      // so a typed X follows the manipulator's rotated X axis.
      mat = Matrix4.CreateFromQuaternion(m_Manipulator.ManipulatorQuate);
      vectorMove = Vector3.TransformPosition(vectorMove, mat);

      // A zero-length move returns here. This happens before m_ManipulatorMoved is cleared, the
      // dummy is moved and the text boxes are zeroed.
      if (vectorMove.Length == 0) return;

      if (effect)
      {
        string strInomation = "";
        // When exactly one typed axis is non-zero, the balloon shows that axis less the dragged
        // amount. Otherwise it shows the length of the world offset.
        if (rateZ != 0 && rateX == 0 && rateY == 0)
        {
          strInomation = string.Format("{0:F1}", _2xMath.f1mm(rateZ - m_ManipulatorMoved));
        }
        else if (rateY != 0 && rateX == 0 && rateZ == 0)
        {
          strInomation = string.Format("{0:F1}", _2xMath.f1mm(rateY - m_ManipulatorMoved));
        }
        else if (rateX != 0 && rateY == 0 && rateZ == 0)
        {
          strInomation = string.Format("{0:F1}", _2xMath.f1mm(rateX - m_ManipulatorMoved));
        }
        else
        {
          strInomation = string.Format("{0:F1}", _2xMath.f1mm(vectorMove.Length));
        }

        // With animation, the loop runs i = 5..0 and halves the offset before each move except the
        // last. A move of 32 becomes steps of 16, 8, 4, 2, 1 and then 1 again, which add up to 32.
        // Without animation it runs once with the full offset.
        for (int i = m_Settings.Animation ? 5 : 0; i >= 0; i--)
        {
          if (m_Settings.Animation && i != 0)
          {
            vectorMove /= 2;
          }

          // 対象モデルを移動
          if (m_SelectedModels.Count == 1 && m_SelectedModels[0] is _2xComment)
          {
            _2xComment comment = m_SelectedModels[0] as _2xComment;
            if (comment != null)
            {
              if (m_Manipulator.ManiLocate == 0)
              {
                comment.Location += vectorMove;
              }
              else if (m_Manipulator.ManiLocate == 1)
              {
                comment.LocationMove(vectorMove);
              }
              else
              {
                comment.ArrowPoint += vectorMove;
              }
            }
          }
          else
          {
            // Every other selection, including several comments, is moved as a whole through each
            // model's LocationMove.
            foreach (_2xObject model in m_SelectedModels)
            {
              model.LocationMove(vectorMove);
            }
          }
          InitMeasurementMode(false, false);
          // 再描画
          RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
        }
        // The balloon is shown, and the manipulator operation reset, unless the selection is one
        // comment model.
        if (m_SelectedModels.Count != 1 || m_SelectedModels[0].ModelType != ModelType.eModelTypeComment)
        {
          ExecuteEffect(BalloonType.typeEmpty, new Vector3(), strInomation);
          m_Manipulator.Operation = 0;
        }
      }
      else
      {
        // 対象モデルを移動
        if (m_SelectedModels.Count == 1 && m_SelectedModels[0] is _2xComment)
        {
          // Without effect, the move is applied once in full, using the same comment-handle rules
          // as the animated branch, and no balloon is raised.
          _2xComment comment = m_SelectedModels[0] as _2xComment;
          if (comment != null)
          {
            if (m_Manipulator.ManiLocate == 0)
            {
              comment.Location += vectorMove;
            }
            else if (m_Manipulator.ManiLocate == 1)
            {
              comment.LocationMove(vectorMove);
            }
            else
            {
              comment.ArrowPoint += vectorMove;
            }
          }
        }
        else
        {
          foreach (_2xObject model in m_SelectedModels)
          {
            model.LocationMove(vectorMove);
          }
        }
        InitMeasurementMode(false, false);
        // 再描画
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
      }
      // ダミーを移動
      m_DummyModel.Location = m_Manipulator.Location;

      // 移動量をクリア
      m_ManipulatorMoved = 0;

      // エントリーテキストボックスの値をゼロにする。
      textBoxMoveX.Text = _2xMath.f1mmStrFullmm(0);
      // The move boxes are reset after each applied move because the typed values are relative
      // offsets, not absolute positions.
      textBoxMoveY.Text = _2xMath.f1mmStrFullmm(0);
      textBoxMoveZ.Text = _2xMath.f1mmStrFullmm(0);
    }

    /// <summary>
    /// ＳＩＺＥ入力テキスト値からモデルを操作
    /// </summary>
    private void ExecuteTextBoxSizeEnter(bool effect, TextBox textbox)
    {
      // Holds the evaluated entry in millimetres. It is later scaled to model units and then
      // overwritten with the raw text value for the balloon.
      float flg = 0;
      float diff = 0;
      int nOperation = 0;
      m_ScreenText = "";

      // テキストボックス内容が有効かチェック
      if (!_2xMath.GetText2CalcResult(Get_SelectedSize(), textbox.Text, ref flg))
      {
        // エラー
        m_ScreenText = caDiy3D.Properties.Resources.mainInvalidInputMsg;
        // An entry that cannot be evaluated shows the invalid-input message in the status bar,
        // ends input mode and redraws. The model is left unchanged.
        StatusBarTextEffect();
        m_Balloon.InputMode = false;
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        return;
      }

      // モデルのサイズが10mを超えるならダイアログ
      if (flg >= 10000)
      {
        // Sizes of 10000 or more need confirmation. Cancel clears the balloon and returns. OK
        // keeps the value unchanged.
        string strLong = caDiy3D.Properties.Resources.mainValueLarger10mMsg;
        if (CustomMessageBox.Show(this, strLong, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Warning)
                            == MessageBoxResult.Cancel)
        {
          // バルーン抹消       
          m_Balloon.DrawType = BalloonType.typeNone;
          m_Balloon.DrawRate = 0;

          // テキストボックス値入力モードをオフ
          m_Balloon.InputMode = false;

          RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
          return;
        }
      }
      // テキストボックス値入力モードをオフ
      m_Balloon.InputMode = false;

      // ゼロの場合は1mmの大きさにする
      if (flg == 0) flg = 1;

      // mm指定
      flg /= 1000;

      // テキストボックスMode判別
      if (textbox.Name == "textBoxSizeX1")
      {
        // Text box names select the handle: X1→0, X2→1, Z1→2, Z2→3. Any other name keeps 0.
        nOperation = 0;
      }
      if (textbox.Name == "textBoxSizeX2")
      {
        nOperation = 1;
      }
      if (textbox.Name == "textBoxSizeZ1")
      {
        nOperation = 2;
      }
      if (textbox.Name == "textBoxSizeZ2")
      {
        nOperation = 3;
      }

      // モデルのサイズを変更する
      if (m_SelectedModels[0].ModelType != ModelType.eModelTypeDimension || nOperation >= 2)
      {
        // Snap size and snap vector are cleared before the new length is set, but only on this
        // branch.
        m_SelectedModels[0].SnapSize = new Vector3();
        m_SelectedModels[0].SnapVector = new Vector3();

        m_SelectedModels[0].SetLength(flg, nOperation);
        // diff is the change relative to the criteria length recorded before the edit.
        // MultiSizeChange uses it to resize the manipulator.
        diff = flg - m_Manipulator.CriteriaBeforeLength;
      }
      else
      {
        // Dimension models take the X entry as half their length. Typing 50 gives flg 0.05 and
        // SetLength(0.1). The display below halves it back.
        m_SelectedModels[0].SetLength(flg * 2f, nOperation);
        diff = (flg * 2f) - m_Manipulator.CriteriaBeforeLength;
      }

      // マニピュレータの長さを変更する
      MultiSizeChange(diff);

      // シーンを再レンダリング
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

      // サイズ表示を更新
      if (m_SelectedModels[0].ModelType != ModelType.eModelTypeDimension)
      {
        // Both X boxes and both Z boxes show the same resulting size, whichever box was edited.
        textBoxSizeX1.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.X);
        textBoxSizeX2.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.X);
      }
      else
      {
        // Dimension models show half of Size.X, matching the doubled value written above.
        textBoxSizeX1.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.X / 2f);
        textBoxSizeX2.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.X / 2f);
      }
      textBoxSizeZ1.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.Z);
      textBoxSizeZ2.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.Z);

      // バルーン準備
      _2xMath.GetText2Float(textbox.Text, ref flg);
      // The balloon re-reads the raw text into flg. It therefore reflects the typed value, not the
      // doubled length or the 0→1 replacement.
      string strFlg = string.Format("{0:F1}", _2xMath.f1mm(flg / 1000));

      // 分度器の場合の振り分け
      if (m_SelectedModels[0].ModelType == ModelType.eModelTypeDimension && nOperation == 1)
      {
        // Dimension handle 1 is shown as handle 0, and protractor handle 3 as handle 2, before
        // Operation is set one-based for the balloon.
        nOperation = 0;
      }
      else if (m_SelectedModels[0].ModelType == ModelType.eModelTypeProtractor && nOperation == 3)
      {
        nOperation = 2;
      }

      m_Manipulator.Operation = nOperation + 1;

      // バルーン表示
      if (effect)
      {
        ExecuteEffect(BalloonType.typeEmpty, new Vector3(), strFlg);
      }
      else
      {
        // Without effect, the text goes straight to the manipulator's information field instead of
        // an animated balloon.
        m_Manipulator.Infomation = strFlg;
      }

      // 再レンダリング
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
    }

    /// <summary>
    /// 角度入力テキスト値からモデルを操作
    /// </summary>
    private void ExecuteTextBoxRotEnter(bool effect, TextBox textbox)
    {
      float fRot = 0;
      int nOperation = 0;

      // テキストボックス内容が有効かチェック
      if (!_2xMath.GetText2CalcResult(Get_SelectedSize(), textbox.Text, ref fRot))
      {
        // エラー
        m_ScreenText = caDiy3D.Properties.Resources.mainInvalidInputMsg;
        StatusBarTextEffect();
        m_Balloon.InputMode = false;
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        return;
      }

      // テキストボックス値入力モードをオフ
      m_Balloon.InputMode = false;

      // The label is formatted before any halving, so the balloon shows the full angle entered.
      string strRot = string.Format("{0:0.0}°", fRot);

      // テキストボックスMode判別
      if (textbox.Name == "textBoxRotX")
      {
        // X maps to operation 3, Y to 2 and Z to 1, the reverse of the axis order. Any other box
        // name leaves 0.
        nOperation = 3;
      }
      if (textbox.Name == "textBoxRotY")
      {
        nOperation = 2;
      }
      if (textbox.Name == "textBoxRotZ")
      {
        nOperation = 1;
      }

      // マニピュレータの姿勢を相対的に変更する
      if (effect)
      {
        // With animation, fRot is halved before each step except the last. An entry of 90 rotates
        // by 45, 22.5, 11.25, 5.625, 2.8125 and 2.8125, which totals 90, because each call adds to
        // the current orientation.
        for (int i = m_Settings.Animation ? 5 : 0; i >= 0; i--)
        {
          if (m_Settings.Animation && i != 0)
          {
            fRot /= 2;
          }
          RotMultiModel(fRot, nOperation);
          RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
        }

        // Operation is set only on the effect path, just before the balloon that displays strRot.
        m_Manipulator.Operation = nOperation;
        ExecuteEffect(BalloonType.typeEmpty, new Vector3(), strRot);
      }
      else
      {
        RotMultiModel(fRot, nOperation);
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
      }

      // テキスト初期化
      textBoxRotX.Text = "0.0°";
      // The rotation boxes are reset to 0.0° because each entry is applied as a relative rotation.
      textBoxRotY.Text = "0.0°";
      textBoxRotZ.Text = "0.0°";
    }

    /// <summary>
    /// 面取り入力テキスト値からモデルを操作
    /// </summary>
    private void ExecuteTextBoxCutEnter(bool effect, TextBox textbox)
    {
      float fRot = 0;
      m_ScreenText = "";

      // テキストボックス内容が有効かチェック
      if (!_2xMath.GetText2CalcResult(Get_SelectedSize(), textbox.Text, ref fRot))
      {
        // エラー
        m_ScreenText = caDiy3D.Properties.Resources.mainInvalidInputMsg;
        StatusBarTextEffect();
        m_Balloon.InputMode = false;
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        return;
      }

      // テキストボックス値入力モードをオフ
      m_Balloon.InputMode = false;

      // The chamfer angle is clamped to 0..89 degrees. For example, -5 becomes 0 and 120 becomes
      // 89.
      if (fRot < 0) fRot = 0;
      if (fRot > 89) fRot = 89;

      string strRot = string.Format("{0:0.0}°", fRot);

      // The balloon is prepared here with full draw rate, using the clamped angle.
      m_Manipulator.Infomation = string.Format("{0:0.0}°", fRot);
      m_Balloon.DrawType = BalloonType.typeEmpty;
      m_Balloon.DrawRate = 100;

      // テキストボックスMode判別
      if (textbox.Name == "textBoxCut1")
      {
        // Cut1..Cut4 set Operation 1..4. For any other name, Operation keeps its previous value,
        // and the switches below use that value.
        m_Manipulator.Operation = 1;
      }
      if (textbox.Name == "textBoxCut2")
      {
        m_Manipulator.Operation = 2;
      }
      if (textbox.Name == "textBoxCut3")
      {
        m_Manipulator.Operation = 3;
      }
      if (textbox.Name == "textBoxCut4")
      {
        m_Manipulator.Operation = 4;
      }
      // Only the first selected model receives the chamfer.
      _2xObject model = m_SelectedModels[0];

      // カット角度を設定する
      if (m_CuttingMode == CuttingMode.eCutFront)
      {
        // 正面アクセスモードの場合
        switch (m_Manipulator.Operation)
        {
          // Front mode writes cut slot 0. Handles 1/2 set the +Y cut to -angle/+angle, and handles
          // 3/4 set the +XZ cut to +angle/-angle.
          case 1:
            model.SetCutAngle(0, CutType.eCutPlusY, -fRot);
            break;
          case 2:
            model.SetCutAngle(0, CutType.eCutPlusY, fRot);
            break;
          case 3:
            model.SetCutAngle(0, CutType.eCutPlusXZ, fRot);
            break;
          case 4:
            model.SetCutAngle(0, CutType.eCutPlusXZ, -fRot);
            break;
        }
      }
      else if (m_CuttingMode == CuttingMode.eCutBack)
      {
        // Back mode also uses slot 0, on the minus-side cuts. Here both pairs run -angle then
        // +angle.
        switch (m_Manipulator.Operation)
        {
          case 1:
            model.SetCutAngle(0, CutType.eCutMinusY, -fRot);
            break;
          case 2:
            model.SetCutAngle(0, CutType.eCutMinusY, fRot);
            break;
          case 3:
            model.SetCutAngle(0, CutType.eCutMinusXZ, -fRot);
            break;
          case 4:
            model.SetCutAngle(0, CutType.eCutMinusXZ, fRot);
            break;
        }
      }
      else if (m_CuttingMode == CuttingMode.eCutLeft)
      {
        // Left mode writes cut slot 1 on the plus-side cuts. Its signs are the mirror of the front
        // mode.
        switch (m_Manipulator.Operation)
        {
          case 1:
            model.SetCutAngle(1, CutType.eCutPlusY, fRot);
            break;
          case 2:
            model.SetCutAngle(1, CutType.eCutPlusY, -fRot);
            break;
          case 3:
            model.SetCutAngle(1, CutType.eCutPlusXZ, -fRot);
            break;
          case 4:
            model.SetCutAngle(1, CutType.eCutPlusXZ, fRot);
            break;
        }
      }
      else
      {
        // Any remaining mode writes slot 1 on the minus-side cuts. Handles 1/2 are +/-, and
        // handles 3/4 are -/+.
        switch (m_Manipulator.Operation)
        {
          case 1:
            model.SetCutAngle(1, CutType.eCutMinusY, fRot);
            break;
          case 2:
            model.SetCutAngle(1, CutType.eCutMinusY, -fRot);
            break;
          case 3:
            model.SetCutAngle(1, CutType.eCutMinusXZ, -fRot);
            break;
          case 4:
            model.SetCutAngle(1, CutType.eCutMinusXZ, fRot);
            break;
        }
      }

      // SetCutProperty fills this buffer from the model. The call is made here so the
      // manipulator's cut angles are refreshed before the balloon reads them.
      float[] fCut = new float[4];
      SetCutProperty(model, ref fCut);

      // シーンを再レンダリング
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
      if (effect)
      {
        // The balloon reads the stored angle back from CutAngles. Operation must be between 1 and
        // 4 for this index.
        strRot = string.Format("{0:0.0}°", m_Manipulator.CutAngles[m_Manipulator.Operation - 1]);
        ExecuteEffect(BalloonType.typeEmpty, new Vector3(), strRot);
      }
    }

    /// <summary>
    /// 丸み入力テキスト値からモデルを操作
    /// </summary>
    private void ExecuteTextBoxRoundEnter(bool effect, TextBox textbox)
    {
      float fFlg = 0;
      int nOperation = 0;
      // Margin that keeps the sum of neighbouring round sizes strictly below the side length.
      float fCritical = 0.00001f;
      m_ScreenText = "";

      // テキストボックス内容が有効かチェック
      if (!_2xMath.GetText2CalcResult(Get_SelectedSize(), textbox.Text, ref fFlg))
      {
        // エラー
        m_ScreenText = caDiy3D.Properties.Resources.mainInvalidInputMsg;
        StatusBarTextEffect();
        m_Balloon.InputMode = false;
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        return;
      }

      // テキストボックス値入力モードをオフ
      m_Balloon.InputMode = false;

      // Negative radii become 0. The value is then scaled from millimetres to model units.
      if (fFlg < 0) fFlg = 0;

      // mm指定
      fFlg /= 1000;

      // テキストボックスMode判別
      if (textbox.Name == "textBoxRound1")
      {
        // Round1..Round4 select corners 0..3. Any other name keeps corner 0.
        nOperation = 0;
      }
      if (textbox.Name == "textBoxRound2")
      {
        nOperation = 1;
      }
      if (textbox.Name == "textBoxRound3")
      {
        nOperation = 2;
      }
      if (textbox.Name == "textBoxRound4")
      {
        nOperation = 3;
      }
      _2xObject model = m_SelectedModels[0];

      // 丸みの大きさを制限する
      if (nOperation == 0)
      {
        // Corner 0 is limited against corner 1 along X and against corners 3 and 2 along Z. For
        // example, with Size.X 0.1, corner 1 at 0.03 and a request of 0.08, the radius becomes 0.1
        // - 0.03 - 0.00001 = 0.06999. Each later check can only lower it further.
        if ((fFlg + model.GetRoundSize(1)) > (model.Size.X - fCritical))
        {
          fFlg = model.Size.X - model.GetRoundSize(1) - fCritical;
        }
        if ((fFlg + model.GetRoundSize(3)) > (model.Size.Z - fCritical))
        {
          fFlg = model.Size.Z - model.GetRoundSize(3) - fCritical;
        }
        if ((fFlg + model.GetRoundSize(2)) > (model.Size.Z - fCritical))
        {
          fFlg = model.Size.Z - model.GetRoundSize(2) - fCritical;
        }
      }
      // Corner 1 pairs with corner 0 along X and with corners 2 and 3 along Z.
      if (nOperation == 1)
      {
        if ((fFlg + model.GetRoundSize(0)) > (model.Size.X - fCritical))
        {
          fFlg = model.Size.X - model.GetRoundSize(0) - fCritical;
        }
        if ((fFlg + model.GetRoundSize(2)) > (model.Size.Z - fCritical))
        {
          fFlg = model.Size.Z - model.GetRoundSize(2) - fCritical;
        }
        if ((fFlg + model.GetRoundSize(3)) > (model.Size.Z - fCritical))
        {
          fFlg = model.Size.Z - model.GetRoundSize(3) - fCritical;
        }
      }
      // Corner 2 pairs with corner 3 along X and with corners 1 and 0 along Z.
      if (nOperation == 2)
      {
        if ((fFlg + model.GetRoundSize(3)) > (model.Size.X - fCritical))
        {
          fFlg = model.Size.X - model.GetRoundSize(3) - fCritical;
        }
        if ((fFlg + model.GetRoundSize(1)) > (model.Size.Z - fCritical))
        {
          fFlg = model.Size.Z - model.GetRoundSize(1) - fCritical;
        }
        if ((fFlg + model.GetRoundSize(0)) > (model.Size.Z - fCritical))
        {
          fFlg = model.Size.Z - model.GetRoundSize(0) - fCritical;
        }
      }
      // Corner 3 pairs with corner 2 along X and with corners 0 and 1 along Z.
      if (nOperation == 3)
      {
        if ((fFlg + model.GetRoundSize(2)) > (model.Size.X - fCritical))
        {
          fFlg = model.Size.X - model.GetRoundSize(2) - fCritical;
        }
        if ((fFlg + model.GetRoundSize(0)) > (model.Size.Z - fCritical))
        {
          fFlg = model.Size.Z - model.GetRoundSize(0) - fCritical;
        }
        if ((fFlg + model.GetRoundSize(1)) > (model.Size.Z - fCritical))
        {
          fFlg = model.Size.Z - model.GetRoundSize(1) - fCritical;
        }
      }
      // All four boxes are refreshed from the model afterwards, so the reduced value becomes
      // visible.
      model.SetRoundSize(nOperation, fFlg);

      // シーンを再レンダリング
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

      // テキスト更新
      textBoxRound1.Text = string.Format("{0:F1}mm", model.GetRoundSize(0) * 1000f);
      textBoxRound2.Text = string.Format("{0:F1}mm", model.GetRoundSize(1) * 1000f);
      textBoxRound3.Text = string.Format("{0:F1}mm", model.GetRoundSize(2) * 1000f);
      textBoxRound4.Text = string.Format("{0:F1}mm", model.GetRoundSize(3) * 1000f);

      // バルーン準備
      _2xMath.GetText2Float(textbox.Text, ref fFlg);
      // The balloon shows the re-read typed text, not the radius after the limits were applied.
      string strFlg = string.Format("{0:F1}", _2xMath.f1mm(fFlg / 1000));

      m_Manipulator.Operation = nOperation + 1;

      // バルーン表示
      if (effect)
      {
        ExecuteEffect(BalloonType.typeEmpty, new Vector3(), strFlg);
      }
      else
      {
        m_Manipulator.Infomation = strFlg;
      }

      // 再レンダリング
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
    }

    #endregion

    #region[オブジェクトの配置]

    /// <summary>
    /// オブジェクトの配置メニュークリック時の動作
    /// </summary>
    private void LayoutArrange_Click(object sender, RoutedEventArgs e)
    {
      // Only MenuItem senders are handled. They play a sound and pick an alignment from Tag.
      // Convert.ToInt32 turns a null Tag into 0, which runs the front alignment.
      if (sender.GetType() == typeof(MenuItem))
      {
        m_SoundManager.Play(SoundType.SoundTypeWind);
        // Tags 0–3 act on Z (front, back, centre, pitch). Tags 4–7 act on X, but only 4 and 5 have
        // bodies in this class. Tags 8–11 are the vertical set. Other values do nothing.
        switch (Convert.ToInt32(((MenuItem)(sender)).Tag))
        {
          case 0:
            SelectModelsArrangesFront();
            break;
          case 1:
            SelectModelsArrangesBack();
            break;
          case 2:
            SelectModelsArrangesCenterFB();
            break;
          case 3:
            SelectModelsArrangesPitchFB();
            break;
          case 4:
            SelectModelsArrangesRight();
            break;
          case 5:
            SelectModelsArrangesLeft();
            break;
          case 6:
            SelectModelsArrangesCenterLR();
            break;
          case 7:
            SelectModelsArrangesPitchLR();
            break;
          case 8:
            SelectModelsArrangesUpper();
            break;
          case 9:
            SelectModelsArrangesLower();
            break;
          case 10:
            SelectModelsArrangesCenterUL();
            break;
          case 11:
            SelectModelsArrangesPitchUL();
            break;
          default:
            break;
        }
        // Move and distance-measure modes reinitialise measurement, so their readouts follow the
        // new positions.
        if(m_Manipulator.Mode == ModelingMode.eModelingMove || m_Manipulator.Mode == ModelingMode.eModelingMeasureDist)
        {
          InitMeasurementMode(true, false);
        }
        // The undo step is recorded after any tag, including values that moved nothing.
        UndoPushExecute(false);
      }
    }

    // 前(Z前後左右上下)に整列
    private void SelectModelsArrangesFront()
    {
      // Starts below any expected coordinate, so the first model's largest Z replaces it. The
      // target is the frontmost Z edge among the selection.
      float fPosMax = -99999.9f;
      Vector3 vertexMax;
      float[] moveVector = new float[m_SelectedModels.Count];

      // 最大を求める
      foreach (_2xObject model in m_SelectedModels)
      {
        // Grouped models are measured by their group's extent instead of their own vertices.
        if (model.GroupID > 0)
        {
          vertexMax = GroupModelsWorldVertexMax(model, AxisType.eAxisZ);
        }
        else
        {
          vertexMax = model.GetWorldVertexMax(AxisType.eAxisZ);
        }
        if (fPosMax < vertexMax.Z)
        {
          fPosMax = vertexMax.Z;
        }
      }

      // 位置移動量リストを作成
      for (int i = m_Settings.Animation ? 4 : 0; i >= 0; i--)
      {
        // Each pass re-measures every model first and fills moveVector before moving any of them.
        // With animation, passes i = 4..1 move half of the remaining gap and pass 0 closes it. A
        // gap of 16 moves 8, 4, 2, 1 and then 1.
        int idx = 0;
        foreach (_2xObject model in m_SelectedModels)
        {
          if (model.GroupID > 0)
          {
            vertexMax = GroupModelsWorldVertexMax(model, AxisType.eAxisZ);
          }
          else
          {
            vertexMax = model.GetWorldVertexMax(AxisType.eAxisZ);
          }
          if (i > 0)
          {
            moveVector[idx++] = (fPosMax - vertexMax.Z) / 2;
          }
          else
          {
            moveVector[idx++] = (fPosMax - vertexMax.Z);
          }
        }

        // 移動
        int count = 0;
        // Only Z is set, so models keep their X and Y while aligning.
        Vector3 vertexMove = new Vector3();
        foreach (_2xObject model in m_SelectedModels)
        {
          vertexMove.Z = moveVector[count++];
          model.LocationMove(vertexMove);
        }

        // 再描画
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
      }

      // 再描画
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
    }


    // 後(Z前後左右上下)に整列
    private void SelectModelsArrangesBack()
    {
      // Starts above any expected coordinate, so it becomes the smallest Z edge in the selection,
      // and every model's minimum Z is moved onto it.
      float fPosMax = 99999.9f;
      Vector3 vertexMax;
      float[] moveVector = new float[m_SelectedModels.Count];

      // 最小を求める
      foreach (_2xObject model in m_SelectedModels)
      {
        if (model.GroupID > 0)
        {
          vertexMax = GroupModelsWorldVertexMin(model, AxisType.eAxisZ);
        }
        else
        {
          vertexMax = model.GetWorldVertexMin(AxisType.eAxisZ);
        }
        // Group members use the group's minimum extent, as in the front alignment.
        if (fPosMax > vertexMax.Z)
        {
          fPosMax = vertexMax.Z;
        }
      }

      // 位置移動量リストを作成
      for (int i = m_Settings.Animation ? 4 : 0; i >= 0; i--)
      {
        int idx = 0;
        foreach (_2xObject model in m_SelectedModels)
        {
          if (model.GroupID > 0)
          {
            vertexMax = GroupModelsWorldVertexMin(model, AxisType.eAxisZ);
          }
          else
          {
            vertexMax = model.GetWorldVertexMin(AxisType.eAxisZ);
          }
          if (i > 0)
          {
            moveVector[idx++] = (fPosMax - vertexMax.Z) / 2;
          }
          else
          {
            moveVector[idx++] = (fPosMax - vertexMax.Z);
          }
        }

        // 移動
        int count = 0;
        Vector3 vertexMove = new Vector3();
        foreach (_2xObject model in m_SelectedModels)
        {
          vertexMove.Z = moveVector[count++];
          model.LocationMove(vertexMove);
        }

        // 再描画
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
      }

      // 再描画
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
    }


    // 前後中央に整列
    private void SelectModelsArrangesCenterFB()
    {
      // Target Z comes from the first model flagged as criteria. If none is flagged, it comes from
      // the first selected model, so the selection must not be empty.
      float fCenterZ = 0;
      Vector3 centerPosition = new Vector3();
      int nGroupID = 0;
      bool bCrited = false;
      float[] moveVector = new float[m_SelectedModels.Count];

      // 評価値が設定されている場合を割り出す
      foreach (_2xObject model in m_SelectedModels)
      {
        // Only the first criteria model counts. Its group ID, if any, marks the group that stays
        // in place.
        if (model.Criteria)
        {
          if (model.GroupID > 0)
          {
            nGroupID = model.GroupID;
          }
          centerPosition = model.Location;
          fCenterZ = centerPosition.Z;
          bCrited = true;
          break;
        }
      }
      // 評価値が設定されていない場合は先頭オブジェクトから取得する
      if (!bCrited)
      {
        fCenterZ = m_SelectedModels[0].Location.Z;
      }

      // 位置移動量リストを作成
      for (int i = m_Settings.Animation ? 4 : 0; i >= 0; i--)
      {
        int idx = 0;
        foreach (_2xObject model in m_SelectedModels)
        {
          if (model.GroupID > 0)
          {
            // Members of the criteria group are given the target Z as their centre, so their step
            // is 0 and they do not move.
            if (model.GroupID == nGroupID)
            {
              centerPosition.Z = fCenterZ;
            }
            else
            {
              // Other grouped models are centred on their group's location, so the whole group
              // shifts to the target.
              centerPosition = GroupModelsLocaion(model);
            }
          }
          else
          {
            centerPosition = model.Location;
          }
          if (i > 0)
          {
            moveVector[idx++] = (fCenterZ - centerPosition.Z) / 2;
          }
          else
          {
            moveVector[idx++] = (fCenterZ - centerPosition.Z);
          }
        }

        // 移動
        int count = 0;
        Vector3 vertexMove = new Vector3();
        foreach (_2xObject model in m_SelectedModels)
        {
          vertexMove.Z = moveVector[count++];
          model.LocationMove(vertexMove);
        }

        // 再描画
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
      }

      // 再描画
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
    }

    // 前後ピッチに整列
    private static int CompareZ(_2xObject a, _2xObject b)
    {
      // Orders by Z, with the difference scaled by 1000 and truncated to int. Differences under
      // 0.001 compare as equal, for example 0.0004 gives 0.
      return (int)((a.Location.Z - b.Location.Z) * 1000);
    }

    /// <summary>
    /// Spreads the selection so that each lone model and each group sits at equal Z spacing between
    /// the lowest and highest centres. Sorting by Z first reorders m_SelectedModels itself.
    /// </summary>
    private void SelectModelsArrangesPitchFB()
    {
      float fPosMin = 99999.9f;
      float fPosMax = -99999.9f;
      float fPosPitch = 0;
      float fNextPtich = 0;

      // At least three selected models are needed, since the two end positions stay fixed.
      if (m_SelectedModels.Count < 3)
      {
        // 選択数が少なすぎるのでリターン
        return;
      }

      // Z値でソートする
      m_SelectedModels.Sort(CompareZ);

      // 最大最小値を求める
      Vector3 centers;
      // Index of the current model in the sorted selection, stored for lone models as a negative
      // entry.
      int count = 0;

      // グループが重複しているか調べてリストを作成する
      List<int> calcLists = new List<int>();
      // calcLists holds one entry per spacing slot: a positive group ID added once per group, or
      // -index for a lone model. Index 0 is stored as 0, which still takes the lone-model branch.
      foreach (_2xObject model in m_SelectedModels)
      {
        if (model.GroupID > 0)
        {
          bool bExist = false;
          foreach (int i in calcLists)
          {
            if (i == model.GroupID)
            {
              bExist = true;
            }
          }
          if (!bExist)
          {
            calcLists.Add(model.GroupID);
          }
          centers = GroupModelsLocaion(model);
        }
        else
        {
          centers = model.Location;
          // The negative index lets later code find this lone model by position in the sorted
          // list.
          calcLists.Add(-(count));
        }
        if (fPosMax < centers.Z)
        {
          fPosMax = centers.Z;
        }
        if (fPosMin > centers.Z)
        {
          fPosMin = centers.Z;
        }
        count++;
      }

      // Fewer than three slots (for example, two groups) cannot be spaced. Otherwise pitch = (max
      // - min)/(slots - 1). Centres at 0, 0.3 and 1.0 give pitch 0.5 and targets 0, 0.5 and 1.0.
      if (calcLists.Count < 3)
      {
        // 選択数が少なすぎるのでリターン
        return;
      }

      // 幅を求める
      fPosPitch = (fPosMax - fPosMin) / (calcLists.Count - 1);

      // 移動幅を算出する
      float[] moveVector = new float[m_SelectedModels.Count];
      for (int i = m_Settings.Animation ? 4 : 0; i >= 0; i--)
      {
        // リスト生成
        for (int j = 0; j < calcLists.Count; j++)
        {
          // For a group slot, every selected member gets the step that brings the group's location
          // to the slot target, indexed by its position in the list.
          if (calcLists[j] > 0)
          {
            count = 0;
            foreach (_2xObject model in m_SelectedModels)
            {
              if (model.GroupID == calcLists[j])
              {
                centers = GroupModelsLocaion(model);
                fNextPtich = fPosMin + fPosPitch * j;
                if (i > 0)
                {
                  moveVector[count] = (fNextPtich - centers.Z) / 2;
                }
                else
                {
                  moveVector[count] = (fNextPtich - centers.Z);
                }
              }
              count++;
            }
          }
          else
          {
            // For a lone-model slot, the stored index points straight at the model. Its step is
            // the slot target minus its own centre.
            count = Math.Abs(calcLists[j]);
            centers = m_SelectedModels[count].Location;
            fNextPtich = fPosMin + fPosPitch * j;
            if (i > 0)
            {
              moveVector[count] = (fNextPtich - centers.Z) / 2;
            }
            else
            {
              moveVector[count] = (fNextPtich - centers.Z);
            }
          }
        }

        // 移動
        int cnt = 0;
        // Every model belongs to some slot, so each moveVector entry is rewritten on each pass
        // before this move loop.
        Vector3 vertexMove = new Vector3();
        foreach (_2xObject model in m_SelectedModels)
        {
          vertexMove.Z = moveVector[cnt++];
          model.LocationMove(vertexMove);
        }

        // 再描画
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
      }

      // 再描画
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

    }

    // 左(X前後左右上下)に整列

    private void SelectModelsArrangesLeft()
    {
      // Starts below any expected X, so it ends as the largest X edge. Every model's maximum X
      // edge is moved onto that value.
      float fPosMaxX = -99999.9f;
      Vector3 vertexMax;
      float[] moveVector = new float[m_SelectedModels.Count];

      // 最大を求める
      foreach (_2xObject model in m_SelectedModels)
      {
        if (model.GroupID > 0)
        {
          vertexMax = GroupModelsWorldVertexMax(model, AxisType.eAxisX);
        }
        else
        {
          vertexMax = model.GetWorldVertexMax(AxisType.eAxisX);
        }
        // Grouped models contribute their group's maximum X extent.
        if (fPosMaxX < vertexMax.X)
        {
          fPosMaxX = vertexMax.X;
        }
      }

      // 位置移動量リストを作成
      for (int i = m_Settings.Animation ? 4 : 0; i >= 0; i--)
      {
        int idx = 0;
        foreach (_2xObject model in m_SelectedModels)
        {
          if (model.GroupID > 0)
          {
            vertexMax = GroupModelsWorldVertexMax(model, AxisType.eAxisX);
          }
          else
          {
            vertexMax = model.GetWorldVertexMax(AxisType.eAxisX);
          }
          if (i > 0)
          {
            moveVector[idx++] = (fPosMaxX - vertexMax.X) / 2;
          }
          else
          {
            moveVector[idx++] = (fPosMaxX - vertexMax.X);
          }
        }

        // 移動
        int count = 0;
        Vector3 vertexMove = new Vector3();
        foreach (_2xObject model in m_SelectedModels)
        {
          vertexMove.X = moveVector[count++];
          model.LocationMove(vertexMove);
        }

        // 再描画
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
      }

      // 再描画
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
    }

    // 右(X前後左右上下)に整列
    private void SelectModelsArrangesRight()
    {
      // Starts above any expected X, so it ends as the smallest X edge. Every model's minimum X
      // edge is moved onto that value.
      float fPosMin = 99999.9f;
      Vector3 vertexMax;
      float[] moveVector = new float[m_SelectedModels.Count];

      // 最小を求める
      foreach (_2xObject model in m_SelectedModels)
      {
        if (model.GroupID > 0)
        {
          vertexMax = GroupModelsWorldVertexMin(model, AxisType.eAxisX);
        }
        else
        {
          vertexMax = model.GetWorldVertexMin(AxisType.eAxisX);
        }
        // The halving passes that follow work as in the other alignments, with the move applied on
        // X only.
        if (fPosMin > vertexMax.X)
        {
          fPosMin = vertexMax.X;
        }
      }

      // 位置移動量リストを作成
      for (int i = m_Settings.Animation ? 4 : 0; i >= 0; i--)
      {
        int idx = 0;
        foreach (_2xObject model in m_SelectedModels)
        {
          if (model.GroupID > 0)
          {
            vertexMax = GroupModelsWorldVertexMin(model, AxisType.eAxisX);
          }
          else
          {
            vertexMax = model.GetWorldVertexMin(AxisType.eAxisX);
          }
          if (i > 0)
          {
            moveVector[idx++] = (fPosMin - vertexMax.X) / 2;
          }
          else
          {
            moveVector[idx++] = (fPosMin - vertexMax.X);
          }
        }

        // 移動
        int count = 0;
        Vector3 vertexMove = new Vector3();
        foreach (_2xObject model in m_SelectedModels)
        {
          vertexMove.X = moveVector[count++];
          model.LocationMove(vertexMove);
        }

        // 再描画
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
      }

      // 再描画
      RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
    }

    #endregion
  }
}
