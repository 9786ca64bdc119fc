/*
 * Handles three form posts (license request, validation and transfer) and answers each with one
 * encoded line in the page response. Each public method creates a WebIO, whose Initialize decodes
 * the posted input. It passes that input to an OdxDL call and then always ends with
 * GenerateOutput, which writes the reply and frees the shared status handle. Request and Transfer
 * also send HTML or plain-text mail built from embedded templates or inline tables. When a later
 * step fails, they delete the record the native call created.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Web.UI;

using Welnetix.OmniAccess;

namespace Welnetix.WebServer
{

public class License
{

	/// <summary>
	/// Sender identity and SMTP settings used by every message sent through SendMail.
	/// </summary>
	private const string _senderName = "Welnetix Licensing";
	private const string _senderAddress = "license@licensing.example";
	private const string _senderPassword = "<SMTP_PASSWORD>";
	private const string _smtpServer = "mail.licensing.example";

	private const string _requestSubject = "Welnetix License Request";
	private const string _transferSubject = "Welnetix License Transfer";
	private const string _registrationSubject = "Welnetix License";

	/// <summary>
	/// recipients and recipientsName are parallel comma- or semicolon-separated lists. Names are
	/// matched to addresses by position.
	/// </summary>
	public void Request(Page page, string recipients, string recipientsName)
	{

		WebIO io = new WebIO();
		// Stays 0 until the native call assigns an id. The catch block deletes a request only when
		// this is non-zero.
		int requestId = 0;

		try
		{

			io.Initialize(page);

			OdxDL.LicenseRequest request = new OdxDL.LicenseRequest();
			io.Error = OdxDL.WebRequestLicense(io.Input, io.Input.Length, io.Status, request, out requestId);
			if (io.Error != 0)
				throw new Exception();

			// An empty generated code sends the details to the licensing recipients and a notice
			// to the requester. A filled code sends the registration mail, with the licensing
			// recipients as Bcc.
			if (String.IsNullOrEmpty(request.reqLicCode))
			{

				// Don't complete the request if the code generation
				// process failed. The caller isn't expecting it.
				EmailToLicensing(recipients, recipientsName, _requestSubject,
					FormatRequestContent(requestId, request));

				// Only the requester's notice is guarded. A failure in the licensing mail above
				// still reaches the outer catch and deletes the request.
				try
				{
					EmailToCompany(request.email, request.contact, null, null, _requestSubject,
						FormatRequestResponse("Welnetix.WebServer.RequestEmailTemplate.htm", request),
						FormatRequestResponse("Welnetix.WebServer.RequestEmailTemplate.txt", request));
				}
				catch (Exception)
				{ /* Ignore email error. */ }

			}
			else
			{
				// Unlike the notice above, a failure here is not caught locally, so the request is
				// deleted and an error is returned.
				EmailToCompany(request.email, request.contact, recipients, recipientsName, _registrationSubject,
					FormatRegistrationResponse("Welnetix.WebServer.RegisterEmailTemplate.htm", request),
					FormatRegistrationResponse("Welnetix.WebServer.RegisterEmailTemplate.txt", request));
			}

		}
		catch (Exception e)
		{

			// A non-zero Error already holds a native code or 403, and the status buffer explains
			// it. Only other failures get this fixed code and the exception, whose message
			// GenerateOutput then reports instead.
			if (io.Error == 0)
			{
				io.Error = 10241;
				io.Exception = e;
			}

			if (requestId != 0)
			{
				// Uses its own status handle, freed right away, so that io's status stays intact
				// for the error text.
				IntPtr status = OdxDL.NewStatus();
				OdxDL.DeleteLicenseRequest(requestId, status);
				OdxDL.DeleteStatus(status);
			}

		}

		// Runs on success and failure alike. It is the only place io's status handle is released.
		io.GenerateOutput();

	}

	public void Validate(Page page)
	{

		WebIO io = new WebIO();

		try
		{

			io.Initialize(page);

			int size;
			// The native call writes into io.Output, whose capacity comes from the posted size
			// field, and reports how many bytes it used.
			io.Error = OdxDL.WebValidateLicense(io.Input, io.Input.Length, io.Status,
				io.Output.Length, io.Output, out size);
			if (io.Error != 0)
				throw new Exception();

			// Makes GenerateOutput append exactly this many bytes of Output after the OK marker.
			io.OutputSize = size;

		}
		catch (Exception e)
		{
			if (io.Error == 0)
			{
				io.Error = 10247;
				io.Exception = e;
			}
		}

		io.GenerateOutput();

	}

	public void Transfer(Page page, string recipients, string recipientsName)
	{

		WebIO io = new WebIO();
		int licenseId = 0;

		try
		{

			io.Initialize(page);

			OdxDL.LicenseTransfer transfer = new OdxDL.LicenseTransfer();
			io.Error = OdxDL.WebTransferLicense(io.Input, io.Input.Length, io.Status, transfer, out licenseId);
			if (io.Error != 0)
				throw new Exception();

			// Both mails are inside the try, so a failure in either one clears the transfer date
			// recorded for licenseId.
			EmailToLicensing(recipients, recipientsName, _transferSubject,
				FormatTransferContent(licenseId, transfer));

			EmailToCompany(transfer.email, transfer.contact, null, null, _transferSubject,
				FormatTransferResponse("Welnetix.WebServer.TransferEmailTemplate.htm", transfer),
				FormatTransferResponse("Welnetix.WebServer.TransferEmailTemplate.txt", transfer));

		}
		catch (Exception e)
		{

			if (io.Error == 0)
			{
				io.Error = 10257;
				io.Exception = e;
			}

			if (licenseId != 0)
			{
				IntPtr status = OdxDL.NewStatus();
				OdxDL.DeleteTransferDate(licenseId, status);
				OdxDL.DeleteStatus(status);
			}

		}

		io.GenerateOutput();

	}

	private void EmailToLicensing(string recipients, string recipientsName, string subject, string content)
	{

		MailMessage mail = new MailMessage();

		// Names pair with addresses by index. For example, addresses "a;b" with names "Ann" give
		// "Ann <a>" plus a bare "b". Extra names are ignored.
		string[] addresses = recipients.Split(',', ';');
		string[] names = recipientsName.Split(',', ';');
		for (int i = 0; i < addresses.Length; i++)
		{
			if (names.Length > i)
				mail.To.Add(new MailAddress(addresses[i], names[i]));
			else
				mail.To.Add(addresses[i]);
		}

		mail.From = new MailAddress(_senderAddress, _senderName);

		mail.Subject = subject;

		mail.AlternateViews.Add(
			AlternateView.CreateAlternateViewFromString(content, null, "text/html"));

		SendMail(mail);

	}

	private void EmailToCompany(
		string email, string contact,
		string bccEmail, string bccName,
		string subject, string htmlContent, string textContent)
	{

		MailMessage mail = new MailMessage();

		// The requester is the only To recipient. The licensing list, when given, is added only as
		// Bcc.
		mail.To.Add(new MailAddress(email, contact));

		// When bccEmail is non-empty, bccName must be non-null, because it is split here too.
		if (!String.IsNullOrEmpty(bccEmail))
		{
			string[] addresses = bccEmail.Split(',', ';');
			string[] names = bccName.Split(',', ';');
			for (int i = 0; i < addresses.Length; i++)
			{
				if (names.Length > i)
					mail.Bcc.Add(new MailAddress(addresses[i], names[i]));
				else
					mail.Bcc.Add(addresses[i]);
			}
		}

		mail.From = new MailAddress(_senderAddress, _senderName);

		mail.Subject = subject;

		if (!String.IsNullOrEmpty(htmlContent))
			mail.AlternateViews.Add(
				AlternateView.CreateAlternateViewFromString(htmlContent, null, "text/html"));

		if (!String.IsNullOrEmpty(textContent))
			mail.AlternateViews.Add(
				AlternateView.CreateAlternateViewFromString(textContent, null, "text/plain"));

		// Nothing is sent if both bodies are empty.
		if (!String.IsNullOrEmpty(htmlContent) || !String.IsNullOrEmpty(textContent))
			SendMail(mail);

	}

	private string FormatRequestContent(int requestId, OdxDL.LicenseRequest request)
	{

		StringBuilder sb = new StringBuilder(4096);

		// Field values are inserted into the markup exactly as they arrive.
		sb.Append("<html><body><font face='Arial, Times New Roman, Courier New'>");
		sb.Append("<table><tr><td width=250></td><td></td></tr>");

		sb.Append("<tr><td colspan=2 align=center><b>");
		sb.Append(_requestSubject);
		sb.Append("</b></td></tr>");

		sb.Append("<tr><td>&nbsp;</td></tr>");

		sb.Append(String.Format("<tr><td><b>Request ID:</b></td><td>{0}</td></tr>", requestId));
		sb.Append(String.Format("<tr><td><b>License:</b></td><td>{0}</td></tr>", request.reqLicTypeName));
		sb.Append(String.Format("<tr><td><b>Company:</b></td><td>{0}</td></tr>", request.company));
		sb.Append(String.Format("<tr><td><b>Contact:</b></td><td>{0}</td></tr>", request.contact));
		sb.Append(String.Format("<tr><td><b>Phone:</b></td><td>{0}</td></tr>", request.phone));
		sb.Append(String.Format("<tr><td><b>Email:</b></td><td>{0}</td></tr>", request.email));
		sb.Append(String.Format("<tr><td><b>Requested:</b></td><td>{0}</td></tr>", request.requestDate));

		sb.Append("<tr><td>&nbsp;</td></tr>");

		sb.Append(String.Format("<tr><td><b>Welnetix Version:</b></td><td>{0}</td></tr>", request.odxVersion));
		sb.Append(String.Format("<tr><td><b>Compilation Timestamp:</b></td><td>{0}</td></tr>", request.timestamp));
		sb.Append(String.Format("<tr><td><b>Compilation Configuration:</b></td><td>{0}</td></tr>", request.config));

		sb.Append(String.Format("<tr><td><b>Hardware Platform:</b></td><td>{0}</td></tr>", request.hardware));
		sb.Append(String.Format("<tr><td><b>Physical Memory:</b></td><td>{0}</td></tr>", request.physicalMemory));
		sb.Append(String.Format("<tr><td><b>Processors:</b></td><td>{0}</td></tr>", request.processors));
		sb.Append(String.Format("<tr><td><b>Operating System:</b></td><td>{0}</td></tr>", request.operatingSystem));
		sb.Append(String.Format("<tr><td><b>Nodename:</b></td><td>{0}</td></tr>", request.nodeName));

		sb.Append(String.Format("<tr><td><b>Server ID:</b></td><td>{0}</td></tr>", request.serverID));
		sb.Append(String.Format("<tr><td><b>System Board ID:</b></td><td>{0}</td></tr>", request.systemboardID));
		sb.Append(String.Format("<tr><td><b>Operating System ID:</b></td><td>{0}</td></tr>", request.operatingSystemID));
		sb.Append(String.Format("<tr><td><b>Welnetix System ID:</b></td><td>{0}</td></tr>", request.welnetixSystemID));
		sb.Append(String.Format("<tr><td><b>Welnetix Home Directory:</b></td><td>{0}</td></tr>", request.welnetixHome));
		sb.Append(String.Format("<tr><td><b>Welnetix Registration File:</b></td><td>{0}</td></tr>", request.welnetixRegistry));

		sb.Append(String.Format("<tr><td><b>Welnetix Licensee:</b></td><td>{0}</td></tr>", request.licensee));
		sb.Append(String.Format("<tr><td><b>License Type:</b></td><td>{0}</td></tr>", request.licType));
		sb.Append(String.Format("<tr><td><b>License Validation:</b></td><td>{0}</td></tr>", request.licValidation));
		sb.Append(String.Format("<tr><td><b>License Expiration:</b></td><td>{0}</td></tr>", request.licExpiration));
		sb.Append(String.Format("<tr><td><b>License Code:</b></td><td>{0}</td></tr>", request.licCode));
		sb.Append(String.Format("<tr><td><b>License Status:</b></td><td>{0}</td></tr>", request.licStatus));

		sb.Append("</table></font></body></html>");

		return sb.ToString();

	}

	private string FormatRequestResponse(string resourceName, OdxDL.LicenseRequest request)
	{

		string text = String.Empty;

		// The name must match an embedded resource exactly. Otherwise the stream is null and the
		// StreamReader constructor throws.
		using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
		{
			using (StreamReader sr = new StreamReader(s))
			{
				text = sr.ReadToEnd();
				// The contact is trimmed here and in the transfer template, but not in the
				// registration template.
				text = text.Replace("%CONTACT%", request.contact.Trim());
				text = text.Replace("%TYPE%", request.reqLicTypeName);
				text = text.Replace("%COMPANY%", request.company);
				text = text.Replace("%NODE%", request.nodeName);
			}
		}

		return text;

	}

	/// <summary>
	/// Needs at least 25 characters, or Substring throws. A 25-character code becomes five groups
	/// of five joined by hyphens, and anything past 25 is dropped.
	/// </summary>
	private string FormatLicenseCode(string licenseCode)
	{
		return String.Format("{0}-{1}-{2}-{3}-{4}",
			licenseCode.Substring(   0, 5),
			licenseCode.Substring(   5, 5),
			licenseCode.Substring(  10, 5),
			licenseCode.Substring(  15, 5),
			licenseCode.Substring(  20, 5));
	}

	private string FormatRegistrationResponse(string resourceName, OdxDL.LicenseRequest request)
	{

		// This full sentence replaces %EXP_DATE%, so the template holds only the placeholder.
		string expireDate =
			String.Format("Your license will expire on {0}.",
			request.reqLicExpiration);

		string text = String.Empty;

		using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
		{
			using (StreamReader sr = new StreamReader(s))
			{
				text = sr.ReadToEnd();
				text = text.Replace("%CONTACT%", request.contact);
				text = text.Replace("%TYPE%", request.reqLicTypeName);
				text = text.Replace("%COMPANY%", request.company);
				text = text.Replace("%NODE%", request.nodeName);
				// A code shorter than 25 characters throws here. In Request that makes the
				// registration path fail and the request be deleted.
				text = text.Replace("%LICENSE_CODE%", FormatLicenseCode(request.reqLicCode));
				text = text.Replace("%EXP_DATE%", expireDate);
			}
		}

		return text;

	}

	private string FormatTransferContent(int licenseId, OdxDL.LicenseTransfer transfer)
	{

		StringBuilder sb = new StringBuilder(4096);

		sb.Append("<html><body><font face='Arial, Times New Roman, Courier New'>");
		sb.Append("<table><tr><td width=250></td><td></td></tr>");

		sb.Append("<tr><td colspan=2 align=center><b>");
		sb.Append(_transferSubject);
		sb.Append("</b></td></tr>");

		sb.Append("<tr><td>&nbsp;</td></tr>");

		sb.Append(String.Format("<tr><td><b>License ID:</b></td><td>{0}</td></tr>", licenseId));
		sb.Append(String.Format("<tr><td><b>Company:</b></td><td>{0}</td></tr>", transfer.company));
		sb.Append(String.Format("<tr><td><b>Contact:</b></td><td>{0}</td></tr>", transfer.contact));
		sb.Append(String.Format("<tr><td><b>Phone:</b></td><td>{0}</td></tr>", transfer.phone));
		sb.Append(String.Format("<tr><td><b>Email:</b></td><td>{0}</td></tr>", transfer.email));
		sb.Append(String.Format("<tr><td><b>Requested:</b></td><td>{0}</td></tr>", transfer.transferDate));
		sb.Append(String.Format("<tr><td><b>Effective Date:</b></td><td>{0}</td></tr>", transfer.effectiveDate));

		sb.Append("</table></font></body></html>");

		return sb.ToString();

	}

	private string FormatTransferResponse(string resourceName, OdxDL.LicenseTransfer transfer)
	{

		string text = String.Empty;

		using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
		{
			using (StreamReader sr = new StreamReader(s))
			{
				text = sr.ReadToEnd();
				text = text.Replace("%CONTACT%", transfer.contact.Trim());
				text = text.Replace("%TYPE%", transfer.licenseType);
				text = text.Replace("%COMPANY%", transfer.company);
				// The transfer template's %EXPDATE% receives the effective date, with no
				// underscore in the placeholder.
				text = text.Replace("%EXPDATE%", transfer.effectiveDate);
			}
		}

		return text;

	}

	private void SendMail(MailMessage mail)
	{
		// A new client is made for each message, with explicit credentials instead of the process
		// identity.
		SmtpClient smtp = new SmtpClient();
		smtp.Host = _smtpServer;
		smtp.UseDefaultCredentials = false;
		smtp.Credentials = new System.Net.NetworkCredential(_senderAddress, _senderPassword);
		smtp.Send(mail);
	}

	/// <summary>
	/// Holds one call's decoded input, output buffer, error code and native status handle.
	/// Initialize must run first, and GenerateOutput ends its use.
	/// </summary>
	public class WebIO
	{

		private byte[] _input ;
		private byte[] _output;

		public byte[] Input
		{
			get { return _input; }
		}

		public byte[] Output
		{
			get { return _output; }
		}

		/// <summary>
		/// Starts at zero, which GenerateOutput treats as "no payload after &lt;OK&gt;".
		/// </summary>
		private int _outputSize;

		public int OutputSize
		{
			set { _outputSize = value; }
		}

		private IntPtr _status = IntPtr.Zero;

		public IntPtr Status
		{
			// The handle is created lazily on first read, so code paths that never touch it leave
			// it zero and skip the delete.
			get
			{
				if (_status == IntPtr.Zero)
					_status = OdxDL.NewStatus();
				return _status;
			}
		}

		private int _error;

		public int Error
		{
			get { return _error; }
			set { _error = value; }
		}

		private Exception _exception;

		/// <summary>
		/// Write-only. A set exception makes GenerateOutput report its message in place of the
		/// status text.
		/// </summary>
		public Exception Exception
		{
			set { _exception = value; }
		}

		public void GenerateOutput()
		{

			// 403 is the only error written as a plain HTTP status rather than an encoded reply.
			// Initialize sets it when the input field is missing.
			if (_error == 403)
			{
				_page.Response.StatusCode = 403;
				_page.Response.StatusDescription = "403 Forbidden";
				_page.Response.Write("<b>403 Forbidden</b>");
			}
			else
			{

				byte[] encodeData = null;

				ASCIIEncoding ascii = new ASCIIEncoding();

				if (_error == 0)
				{

					if (_outputSize == 0)
						encodeData = ascii.GetBytes("<OK>");
					else
					{
						byte[] ok = ascii.GetBytes("<OK>");
						// For example, an OutputSize of 5 gives 4 + 5 = 9 bytes: the OK marker
						// followed by the first five output bytes.
						encodeData = new byte[ok.Length + _outputSize];
						Array.Copy(ok, encodeData, ok.Length);
						Array.Copy(_output, 0, encodeData, ok.Length, _outputSize);
					}

				}
				else
				{

					StringBuilder error = new StringBuilder();
					// The error reply is the code, then optional <B> buffer text and <N> native
					// text, all as ASCII.
					error.Append(String.Format("<E>{0}", _error));

					if (_exception == null)
					{

						OdxOA.Status status = new OdxOA.Status(_status);
						if (!String.IsNullOrEmpty(status.buffer))
						{
							error.Append("<B>");
							error.Append(status.buffer);
						}
						if (!String.IsNullOrEmpty(status.native_error))
						{
							error.Append("<N>");
							error.Append(status.native_error);
						}

					}
					else
					{
						error.Append("<B>");
						error.Append(_exception.Message);
					}

					encodeData = ascii.GetBytes(error.ToString());

				}

				// Twice the raw length leaves room for the encoding's growth. The 9-byte example
				// gets an 18-character buffer.
				StringBuilder sb = new StringBuilder(encodeData.Length * 2);
				int size;
				int encodeError = OdxDL.Base64Encode(encodeData, encodeData.Length, _status,
					sb.Capacity, sb, out size);

				if (encodeError == 0)
				{

					// Ready to write out encoded data.
					sb.Length = size;
					// The leading "E" marks an encoded reply, and the "D" below marks a readable
					// fallback.
					_page.Response.Write("E");
					_page.Response.Write(sb.ToString());

				}
				else
				{

					// Unable to encode output...write out the reason as ASCII.
					OdxOA.Status status = new OdxOA.Status(_status);
					_page.Response.Write(String.Format("D<E>{0}", status.error));
					if (!String.IsNullOrEmpty(status.buffer))
					{
						_page.Response.Write("<B>");
						_page.Response.Write(status.buffer);
					}
					if (!String.IsNullOrEmpty(status.native_error))
					{
						_page.Response.Write("<N>");
						_page.Response.Write(status.native_error);
					}

				}

			}

			// Freed and reset to zero so that a second call cannot free the same handle twice.
			if (_status != IntPtr.Zero)
			{
				OdxDL.DeleteStatus(_status);
				_status = IntPtr.Zero;
			}

		}

		private Page _page;

		public void Initialize(Page page)
		{

			_page = page;

			// Cleared before any check, so an early throw leaves no output from an earlier use.
			_output = null;
			_outputSize = 0;

			// A missing or empty field ends with a 403 reply and no further processing.
			string s = page.Request.Form.Get("dlurlinput");
			if (String.IsNullOrEmpty(s))
			{
				_error = 403;
				throw new Exception();
			}

			// The decoded data never exceeds the input length, so twice that is enough. The call
			// then overwrites size with the bytes actually written.
			int size = s.Length * 2;
			byte[] decodeData = new byte[size];

			// Reading Status here creates the handle that later native calls and GenerateOutput
			// share.
			_error = OdxDL.Base64Decode(s, s.Length, Status, size, decodeData, out size);
			if (_error != 0)
				throw new Exception();

			// The buffer is trimmed to the decoded length, because callers pass Input.Length to
			// the native calls.
			_input = new byte[size];
			Array.Copy(decodeData, _input, size);

			string sizeText = page.Request.Form.Get("dlurlsize");
			if (String.IsNullOrEmpty(sizeText))
			{
				_output = new byte[1024];
				return;
			}

			// A missing, unparseable or zero size falls back to a 1024-byte output buffer.
			size = 0; int.TryParse(sizeText, out size);
			if (size == 0)
			{
				_output = new byte[1024];
				return;
			}

			_output = new byte[size];

		}

	}

}

}
