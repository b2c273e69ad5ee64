/*
 * Holds four name inputs for an edit dialog and reports their validity through
 * INotifyDataErrorInfo. Each property setter stores the value and then runs ValidateProperty,
 * which records or clears one error message per property in _currentErrors and raises
 * ErrorsChanged. Layer and genre names are also checked against the name set passed to the
 * constructor, while paint set and standard set names are only checked for being blank.
 * CheckedNameCorrect holds the outcome of whichever property was validated most recently.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace caDiy3D
{
    class NameEditViewModel : BindableBase, INotifyDataErrorInfo
    {
        /// <summary>
        /// Shared by all four properties, so it reflects only the last validation, not whether
        /// every field is valid.
        /// </summary>
        public bool CheckedNameCorrect;
        private string inputLayer;
        private string inputGenre;
        private string inputPaintSet;
        private string m_InputStandardSet;
        /// <summary>
        /// Existing names used for the duplicate check; layer and genre validation add to it and
        /// remove from it while checking.
        /// </summary>
        private HashSet<string> m_Names;
        private readonly Dictionary<string, List<string>> _currentErrors = new Dictionary<string, List<string>>();

        public NameEditViewModel()
        {
            m_Names = new HashSet<string>();
            CheckedNameCorrect = false;
        }

        /// <summary>
        /// 重複チェック
        /// </summary>
        /// <param name="Names">判定元の文字列</param>
        public NameEditViewModel(HashSet<string> Names)
        {
            // Stores the caller's set itself, so the caller's later changes to it affect duplicate
            // checks.
            m_Names = Names;
        }

        /// <summary>
        /// レイヤー名
        /// </summary>
        public string InputLayer
        {
            get => inputLayer;
            set
            {
                SetProperty(ref inputLayer, value);
                // Validation runs after the store, and ValidateProperty reads the property rather
                // than the value argument.
                ValidateProperty(nameof(InputLayer), value);
            }
        }

        /// <summary>
        /// ジャンル名
        /// </summary>
        public string InputGenre
        {
            get => inputGenre;
            set
            {
                SetProperty(ref inputGenre, value);
                ValidateProperty(nameof(InputGenre), value);
            }
        }

        /// <summary>
        /// ペイント名
        /// </summary>
        public string InputPaintSet
        {
            get => inputPaintSet;
            set
            {
                SetProperty(ref inputPaintSet, value);
                ValidateProperty(nameof(InputPaintSet), value);
            }
        }

        /// <summary>
        /// ペイント設定名
        /// </summary>
        public string InputStandardSet
        {
            get => m_InputStandardSet;
            set
            {
                SetProperty(ref m_InputStandardSet, value);
                ValidateProperty(nameof(InputStandardSet), value);
            }
        }

        /// <summary>
        /// Each case ends in one of two states: an error added and CheckedNameCorrect false, or the
        /// error cleared and CheckedNameCorrect true. Property names not listed fall to default and
        /// change nothing.
        /// </summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            switch (propertyName)
            {
                case nameof(InputLayer):
                    // Trimming first means a value of only spaces fails here with the empty-name
                    // message.
                    if (string.IsNullOrWhiteSpace(InputLayer.Trim()))
                    {
                        AddError(nameof(InputLayer), caDiy3D.Properties.Resources.mainmsgFldrNameEmpty);
                        CheckedNameCorrect = false;
                        return;
                    }

                    // HashSet.Add returns false when the trimmed name already exists. For example,
                    // with the set holding "A", an input of " A " trims to "A" and gets the
                    // duplicate error.
                    if (!m_Names.Add(InputLayer.Trim()))
                    {
                        AddError(nameof(InputLayer), caDiy3D.Properties.Resources.mainmsgFldrNameDuplicate);
                        CheckedNameCorrect = false;
                        return;
                    }

                    // The name was only added to probe for a duplicate, so it is removed again to
                    // leave the set unchanged.
                    m_Names.Remove(InputLayer.Trim());
                    RemoveError(nameof(InputLayer));
                    CheckedNameCorrect = true;
                    break;
                case nameof(InputGenre):
                    if (string.IsNullOrWhiteSpace(InputGenre.Trim()))
                    {
                        AddError(nameof(InputGenre), caDiy3D.Properties.Resources.GenreInputWindow_textBoxGenre_hint);
                        CheckedNameCorrect = false;
                        return;
                    }

                    if (!m_Names.Add(InputGenre.Trim()))
                    {
                        // Unlike the layer message, this one is formatted with the trimmed genre
                        // name.
                        AddError(nameof(InputGenre), string.Format(caDiy3D.Properties.Resources.MainWindowStandardmsgRegistered, InputGenre.Trim()));
                        CheckedNameCorrect = false;
                        return;
                    }

                    m_Names.Remove(InputGenre.Trim());
                    RemoveError(nameof(InputGenre));
                    CheckedNameCorrect = true;
                    break;
                case nameof(InputPaintSet):
                    if (string.IsNullOrWhiteSpace(InputPaintSet.Trim()))
                    {
                        AddError(nameof(InputPaintSet), caDiy3D.Properties.Resources.PaintSetCreatetextBoxPaintSetHint);
                        CheckedNameCorrect = false;
                        return;
                    }

                    // Paint set names get no duplicate check, only the blank check.
                    RemoveError(nameof(InputPaintSet));
                    CheckedNameCorrect = true;
                    break;
                case nameof(InputStandardSet):
                    if (string.IsNullOrWhiteSpace(InputStandardSet.Trim()))
                    {
                        AddError(nameof(InputStandardSet), caDiy3D.Properties.Resources.NameEditViewModel_StdSetNameError);
                        CheckedNameCorrect = false;
                        return;
                    }

                    RemoveError(nameof(InputStandardSet));
                    CheckedNameCorrect = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// エラーを追加する。
        /// 
        /// 1つの項目に複数のエラーをつけるとエラーの削除が一度に行われない問題があったので、
        /// 新規にチェックが開始されたタイミングで古いエラーは削除し、新しいチェック結果だけを表示するようにした（EntityFramework のサンプルにあった動きを真似た）。
        /// </summary>
        /// <param name="propertyName">エラーを追加するプロパティ名で通常は <see cref="nameof"/> で渡す想定</param>
        /// <param name="error">エラー文</param>
        protected void AddError(string propertyName, string error)
        {
            // Creates the list on first use so the indexing below cannot fail.
            if (!_currentErrors.ContainsKey(propertyName)) _currentErrors[propertyName] = new List<string>();
            // Adding the same message again does nothing and raises no event.
            if (!_currentErrors[propertyName].Contains(error))
            {
                // A different message replaces the old one instead of joining it, so each property
                // holds at most one message.
                if (_currentErrors[propertyName].Count > 0)
                {
                    _currentErrors[propertyName] = new List<string>();
                    _currentErrors[propertyName].Add(error);
                }
                else
                {
                    _currentErrors[propertyName].Add(error);
                }

                OnErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// エラーを消す (エラーがない場合無視される)
        /// </summary>
        /// <param name="propertyName">エラーを消すプロパティ名で通常は <see cref="nameof"/> で渡す想定</param>
        protected void RemoveError(string propertyName)
        {
            // Removing the whole entry keeps HasErrors false once every property is cleared. The
            // event is raised even if there was no entry.
            if (_currentErrors.ContainsKey(propertyName)) _currentErrors.Remove(propertyName);
            OnErrorsChanged(propertyName);
        }

        private void OnErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public event System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChanged;

        public IEnumerable GetErrors(string propertyName)
        {
            // Blank names and properties with no entry return null rather than an empty list.
            if (string.IsNullOrWhiteSpace(propertyName) || !_currentErrors.ContainsKey(propertyName)) return null;
            return _currentErrors[propertyName];
        }

        /// <summary>
        /// True while any property still has an entry, which stays only until its next successful
        /// validation.
        /// </summary>
        public bool HasErrors => (_currentErrors.Count > 0);
    }
}
