/*
 * Carries the grade rows, plus the MyGradeIndex that GradeListPopupBuildHelper.Create stores for
 * placing rows.
 */
using System.Collections.Generic;

public class GradeListDto {
	public GradeListDto() {
	}

	public IList<GradeDto> GradeList { get; set; }

	public int MyGradeIndex { get; set; }
}
