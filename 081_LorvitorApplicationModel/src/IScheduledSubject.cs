/*
 * Pairs a subject with nullable schedule and modified dates, and either date may be absent.
 */
using Lorvitor.ComponentModel;
using System;

namespace Lorvitor.ApplicationModel {
	public interface IScheduledSubject {
		ISubjectInfo Subject { get; }
		DateTime? ScheduleDate { get; }
		DateTime? ModifiedDate { get; }
	}
}
