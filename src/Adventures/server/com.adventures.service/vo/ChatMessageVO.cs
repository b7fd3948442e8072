/*
 * Holds one chat message's fixed data plus mutable like state and layout sizes, using UnityEngine
 * for Vector2.
 */
using UnityEngine;

namespace BriroTia
{
    public class ChatMessageVO
    {
        #region Fields

        private readonly string userId;
        private readonly string userName;
        private readonly string message;
        private readonly int utcTime;
        private readonly string id;
        /// <summary>
        /// Likes and isLiked are the only message fields left writable, through their setters; the
        /// rest are fixed at construction.
        /// </summary>
        private int likes;
        private bool isLiked;

        #endregion

        #region Constructors

        public ChatMessageVO(string userId, string userName, string message, int utcTime, string id, int likes, bool isLiked)
        {
            this.userId = userId;
            this.userName = userName;
            this.message = message;
            this.utcTime = utcTime;
            this.id = id;
            this.likes = likes;
            this.isLiked = isLiked;
            // CellSize starts at -1 rather than the default 0, while BackgroundSize and
            // MessageLabelSize start as zero vectors until something sets them.
            CellSize = -1;
        }

        #endregion

        #region Properties

        public string UserId   { get { return userId; } }
        public string UserName { get { return userName; } }
        public string Message  { get { return message; } }
        public int UTCTime     { get { return utcTime; } }
        public string Id       { get { return id; } }
        /// <summary>
        /// The setter stores any value, so this class does not keep the count in step with IsLiked.
        /// </summary>
        public int Likes       { get { return likes; } set { likes = value; } }
        public bool IsLiked    { get { return isLiked; } set { isLiked = value; } }

        #endregion

        #region Layout

        public float CellSize { get; set; }
        public Vector2 BackgroundSize { get; set; }
        public Vector2 MessageLabelSize { get; set; }

        #endregion
    }
}
