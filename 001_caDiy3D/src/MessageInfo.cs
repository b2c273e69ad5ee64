/*
 * Holds one message: its type, text, timer count and delete flag, plus integer display, texture,
 * size and background fields. New instances start with Texture -1 and Display 0.
 */
using System;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    class MessageInfo
    {
        public MessageType Type;
        public string Message;
        public int MsgTimer;
        public bool Delete;

        public int Display;
        public int Texture;
        public int Width;
        public int Height;
        public int Background;

        public MessageInfo()
        {
            Type = MessageType.msgTypeNormal;
            Message = "";
            MsgTimer = 0;
            Delete = false;

            Texture = -1;
            Display = 0;
        }
    }
}
