/*
 * Bit-flag power states, each a distinct bit, so several can be combined into one value.
 */
using System;

namespace Marathon.Mobile.Services.StateServices.PInvoke
{
	[Flags]
	public enum PowerState : UInt32
	{
		ON = 0x00010000,
		OFF = 0x00020000,
		CRITICAL = 0x00040000,
		BOOT = 0x00080000,
		IDLE = 0x00100000,
		SUSPEND = 0x00200000,
		UNATTENDED = 0x00400000,
		RESET = 0x00800000,
		USERIDLE = 0x01000000,
		PASSWORD = 0x10000000
	} ;
}
