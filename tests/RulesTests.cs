/*
 * Unit tests for Converter, StringUtil and RestSharp's Validate helpers: Converter output
 * round-trips and reads openssl-made ciphertexts, appendString skips the separator on an empty
 * start, and the validators accept given boundary values.
 */
using System;
using RestSharp.Validation;
using SelviNia;
using Xunit;

public class RulesTests
{
	[Fact]
	public void ConverterReadsItsOwnAndOpensslCiphertexts ()
	{
		string encrypted = Converter.OpenSSLEncrypt ("p4ssw0rd!");
		Assert.StartsWith ("U2FsdGVkX1", encrypted);
		// Two encryptions of the same text must differ, so output is not fixed by the plaintext
		// alone.
		Assert.NotEqual (encrypted, Converter.OpenSSLEncrypt ("p4ssw0rd!"));
		Assert.Equal ("p4ssw0rd!", Converter.OpenSSLDecrypt (encrypted));
		// printf 'p4ssw0rd!' | openssl enc -aes-256-cbc -md md5 -a -pass pass:DrabeRa
		Assert.Equal ("p4ssw0rd!", Converter.OpenSSLDecrypt ("U2FsdGVkX18Uo+GK1WBER0nxIzBIb2EzgZ5trOpvSac="));
	}

	[Fact]
	public void AppendStringAddsTheSeparatorOnlyAfterSomething ()
	{
		// Null and empty both count as nothing so far, giving no leading comma.
		Assert.Equal ("app2", StringUtil.appendString (null, "app2", ","));
		Assert.Equal ("app2", StringUtil.appendString ("", "app2", ","));
		Assert.Equal ("app1,app2", StringUtil.appendString ("app1", "app2", ","));
	}

	[Fact]
	public void ValidateIsBetweenHasInclusiveBounds ()
	{
		// Passing cases have no assert; they fail only by throwing.
		Validate.IsBetween (1, 1, 5);
		Validate.IsBetween (5, 1, 5);
		Assert.Throws<ArgumentException> (() => Validate.IsBetween (6, 1, 5));
		Assert.Throws<ArgumentException> (() => Validate.IsBetween (0, 1, 5));
	}

	[Fact]
	public void ValidateIsValidLengthRefusesOnlyLongStrings ()
	{
		// Null passes, as does a string exactly at the limit.
		Validate.IsValidLength (null, 3);
		Validate.IsValidLength ("abc", 3);
		Assert.Throws<ArgumentException> (() => Validate.IsValidLength ("abcd", 3));
	}
}
