	/// <summary>
	/// Holds one judge comment: its sentence and profile, screen position, size class, sheet and
	/// line numbers, display seconds, id and good/bad type.
	/// </summary>
	public class JudgeCommentDto
	{
		public string	CommentSentence		{ get; set; }
		public string	CommentProfile		{ get; set; }
		public float	CommentPositionX	{ get; set; }
		public float	CommentPositionY	{ get; set; }
		public JudgeCommentLargeType	CommentLargeScale	{ get; set; }
		public int		CommentSheetNumber	{ get; set; }
		public int		CommentLineNumber	{ get; set; }
		public float	CommentDisplayTime	{ get; set; }
		public int		CommentId			{ get; set; }
		public CommentType CommentType		{ get; set; }
	}
