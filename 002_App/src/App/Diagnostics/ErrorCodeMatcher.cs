/*
 * Decides whether a message contains any one of fourteen bracketed code markers by testing each
 * marker as a substring in a fixed order and stopping at the first hit.
 */
using System;

namespace App.Diagnostics
{
	internal static class ErrorCodeMatcher
	{
		/// <summary>
		/// Returns true as soon as any marker occurs anywhere in the message, and the later checks
		/// are skipped. A null message throws at the first IndexOf call instead of returning false.
		/// </summary>
		public static bool HasErrorCode(string message)
		{
			bool result;
			// A marker must match exactly, brackets and single space included; in "Failed [Code
			// 19001]" it is found at index 7, which is at least 0, so the result is true.
			if (message.IndexOf("[Code 19001]") >= 0)
			{
				result = true;
			}
			else
			{
				if (message.IndexOf("[Code 19002]") >= 0)
				{
					result = true;
				}
				else
				{
					if (message.IndexOf("[Code 19003]") >= 0)
					{
						result = true;
					}
					else
					{
						if (message.IndexOf("[Code 19004]") >= 0)
						{
							result = true;
						}
						else
						{
							if (message.IndexOf("[Code 19005]") >= 0)
							{
								result = true;
							}
							else
							{
								if (message.IndexOf("[Code 19006]") >= 0)
								{
									result = true;
								}
								else
								{
									// The markers jump from 19006 to 20001 and from 20002 to
									// 21001, so a code such as 19007 or 20003 gives false.
									if (message.IndexOf("[Code 20001]") >= 0)
									{
										result = true;
									}
									else
									{
										if (message.IndexOf("[Code 20002]") >= 0)
										{
											result = true;
										}
										else
										{
											if (message.IndexOf("[Code 21001]") >= 0)
											{
												result = true;
											}
											else
											{
												if (message.IndexOf("[Code 21002]") >= 0)
												{
													result = true;
												}
												else
												{
													if (message.IndexOf("[Code 21003]") >= 0)
													{
														result = true;
													}
													else
													{
														if (message.IndexOf("[Code 21004]") >= 0)
														{
															result = true;
														}
														else
														{
															if (message.IndexOf("[Code 21005]") >= 0)
															{
																result = true;
															}
															else
															{
																if (message.IndexOf("[Code 21006]") >= 0)
																{
																	result = true;
																}
																else
																{
																	// Reached only when none of the fourteen markers is
																	// present, which includes an empty message.
																	result = false;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return result;
		}
	}
}
