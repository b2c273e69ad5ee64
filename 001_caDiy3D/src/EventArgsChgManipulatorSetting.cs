using System;

namespace caDiy3D
{
    /// <summary>
    /// Event data for a change in manipulator settings; each public field is a display flag that
    /// can be set independently. Fields are mutable, so any handler can alter values later handlers
    /// see.
    /// </summary>
    public class EventArgsChgManipulatorSetting : EventArgs
    {
        /// <summary>
        /// 方向移動形状の表示フラグ
        /// </summary>
        public bool isDirectionalMove;

        /// <summary>
        /// 移動位置のプロパティの表示フラグ
        /// </summary>
        public bool isChangeMovePosition;

        /// <summary>
        /// Dropフロアするコマンドの表示フラグ
        /// </summary>
        public bool isPutDropToFloor;

        /// <summary>
        /// 回転操作の表示フラグ
        /// </summary>
        public bool isRotationHandle;

        /// <summary>
        /// 回転位置のプロパティの表示フラグ
        /// </summary>
        public bool isChangeRotationPosition;

        /// <summary>
        /// 回転リセットの表示フラグ
        /// </summary>
        public bool isResetRotation;

    }
}
