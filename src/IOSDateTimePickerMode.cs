/*
 * Picker modes for time, date, both or a countdown, numbered from one.
 */
using UnityEngine;

public enum IOSDateTimePickerMode{
	Time			= 1,
	Date			= 2,
	DateAndTime		= 3,
	CountdownTimer	= 4
}
